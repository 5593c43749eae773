-- The NRWS account records that the Form 592 reconcilers read (mapped in Account.hbm.xml).
-- id_type and state hold the member names of AccountIdType and AccountUsState.
CREATE TABLE IF NOT EXISTS account (
    account_id          serial PRIMARY KEY,
    id_number           text NOT NULL,
    id_type             text NOT NULL,
    individual_or_other text,
    line1_last_name     text,
    line2_first_name    text,
    middle_initial      text,
    address_line1       text,
    address_line2       text,
    city                text,
    state               text,
    zip5                text,
    zip4                text,
    country             text
);

CREATE TABLE IF NOT EXISTS tax_year_balance (
    account_id integer NOT NULL REFERENCES account (account_id) ON DELETE CASCADE,
    tax_year   text NOT NULL,
    balance    numeric(12, 2) NOT NULL,
    PRIMARY KEY (account_id, tax_year)
);
