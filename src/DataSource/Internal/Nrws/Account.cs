/*
 * An account of the NRWS records, mapped by NHibernate (Account.hbm.xml) to the account table, with
 * its balances per tax year from the tax_year_balance table. The ID type and state are stored as
 * the code lists' member names. The records are read only here: Save, Update and Delete are not
 * supported.
 */
using System;
using System.Collections.Generic;
using Prinotra.Ixmedor.Data.Providers;

namespace Prinotra.Ixmedor.DataSource.Internal.Nrws
{
    public class Account : IAccount
    {
        private string _IdType;
        private string _State;
        private IDictionary<string, decimal> _Balances = new Dictionary<string, decimal>();

        /// <summary>
        /// The provider this account was created or read through; the matcher reads through it.
        /// </summary>
        internal IDaoProvider DaoProvider { get; set; }

        public int? Key { get; private set; }
        public string IdNumber { get; set; }

        public AccountIdType IdType
        {
            get { return _IdType == null ? null : new AccountIdType(_IdType); }
            set { _IdType = value == null ? null : value.ToString(); }
        }

        public string IndividualOrOther { get; set; }
        public string Line1LastName { get; set; }
        public string Line2FirstName { get; set; }
        public string MiddleInitial { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }

        public AccountUsState State
        {
            get { return _State == null ? null : new AccountUsState(_State); }
            set { _State = value == null ? null : value.ToString(); }
        }

        public string Zip5 { get; set; }
        public string Zip4 { get; set; }
        public string Country { get; set; }

        /// <summary>
        /// The balance recorded for this account and tax year, 0.00 where none is recorded.
        /// </summary>
        public decimal TaxYearBalance(string taxYear)
        {
            decimal balance;
            return taxYear != null && _Balances.TryGetValue(taxYear, out balance) ? balance : 0.00M;
        }

        /// <summary>
        /// Copies another account's ID number and type, names and address into this one.
        /// </summary>
        public void Clone(IBusinessObject businessObject)
        {
            Prinotra.Ixmedor.DataSource.IAccount account = (Prinotra.Ixmedor.DataSource.IAccount)businessObject;
            IdNumber = account.IdNumber;
            IdType = account.IdType;
            IndividualOrOther = account.IndividualOrOther;
            Line1LastName = account.Line1LastName;
            Line2FirstName = account.Line2FirstName;
            MiddleInitial = account.MiddleInitial;
            AddressLine1 = account.AddressLine1;
            AddressLine2 = account.AddressLine2;
            City = account.City;
            State = account.State;
            Zip5 = account.Zip5;
            Zip4 = account.Zip4;
            Country = account.Country;
        }

        public void Save()
        {
            throw new NotSupportedException();
        }

        public void Update()
        {
            throw new NotSupportedException();
        }

        public void Delete()
        {
            throw new NotSupportedException();
        }
    }
}
