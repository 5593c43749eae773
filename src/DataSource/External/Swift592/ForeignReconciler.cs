/*
 * Runs a fixed chain of singleton nested step classes over one submitted ICaForm592 and the
 * account balance for its tax year. Each step's Evaluate reads the form, may overwrite its amounts
 * and append WARNING, MESSAGE or COMMENT results to the adaptor, then sets the next state and
 * calls the reconciler's Evaluate again, so the run is one nested call chain that unwinds at End.
 * Steps keep no data; the form, adaptor, balance and calculated overpayment on the reconciler
 * carry everything. After total payments are set, a balance-due branch stops early, while an
 * overpayment branch continues through credit to next year and refund, each check allowing a 1.00
 * gap.
 */
using System;
using Prinotra.Ixmedor.BusinessObject.Account;

namespace Prinotra.Ixmedor.DataSource.External.Swift592
{
    /// <summary>
    /// Summary description for Reconciler.
    /// </summary>
    public class ForeignReconciler : IReconciler
    {
        /// <summary>
        /// Current step of the run. The step objects are shared singletons, so this field is the
        /// only per-reconciler record of progress, and it is reassigned through ChangeState on each
        /// transition.
        /// </summary>
        private ForeignReconciler.ReconcilerState state;

        /// <summary>
        /// Form being reconciled; the steps read its amounts and overwrite TotalPayments,
        /// BalanceDue, OverPayment, CreditToNextYear and Refund in place.
        /// </summary>
        private ICaForm592 _CaForm592;
        /// <summary>
        /// Supplies the Results list the steps append to, and the OriginalDataTable whose first row
        /// still holds the values as submitted after the form fields have been rewritten.
        /// </summary>
        private IAdaptor _Adaptor = null;
        /// <summary>
        /// Account balance for the form's tax year, set once in Reconcile before any step runs;
        /// every comparison against the account records reads it.
        /// </summary>
        private decimal _TaxYearBalance = 0.00M;
        /// <summary>
        /// Total payments minus total withholding, written only by the OverPayment step and read by
        /// the later credit and refund steps; on the balance-due branch it keeps its initial zero.
        /// </summary>
        private decimal _CalculatedOverPayment = 0.00M;
        /// <summary>
        /// Static, so all instances and the nested step classes log through this one logger.
        /// </summary>
        static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Reconciler));

        // Constructor 
        public ForeignReconciler(ICaForm592 caForm592, IAdaptor adaptor)
        {
            // Loads the log4net settings from the application's configuration file on every
            // construction, before the first log call in Reconcile.
            log4net.Config.XmlConfigurator.Configure();
            _CaForm592 = caForm592;
            _Adaptor = adaptor;
        }

        /// <summary>
        /// Runs the whole reconciliation synchronously. The balance must be loaded before Evaluate,
        /// because the Start step compares against it at once; when Evaluate returns, End has been
        /// reached and all form changes and results are in place.
        /// </summary>
        public AdaptorResult Reconcile()
        {
            // Reset to Start on every call, so a reused instance begins from the first step rather
            // than from End.
            state = ForeignReconciler.Start.Instance();
            log.Info(string.Format("Transitioning to [{0}]", state.GetType().Name));

            TaxPayerMatcher taxPayerMatcher = new TaxPayerMatcher();

            // Builds an empty account backed by the NHibernate data provider, which is then filled
            // from the form's withholding agent.
            Prinotra.Ixmedor.DataSource.Internal.Nrws.BusinessObjectFactory businessObjectFactory = new Prinotra.Ixmedor.DataSource.Internal.Nrws.BusinessObjectFactory(new Prinotra.Ixmedor.Data.Providers.NHibernate.NHibernateDaoProvider());
            Prinotra.Ixmedor.DataSource.Internal.IAccount account = businessObjectFactory.New<Prinotra.Ixmedor.DataSource.Internal.Nrws.Account>();
            // Copies the withholding agent's details into the new account so the matcher has
            // something to match on.
            account.Clone(this._CaForm592.WithholdAgent);
            // The matcher's return value replaces the local account, and the balance and key
            // logged below come from that returned object.
            account = taxPayerMatcher.Match(account);
            _TaxYearBalance = account.TaxYearBalance(_CaForm592.TaxYear);

            log.Info(string.Format("The current TaxYearBalance for Account[#{0}] is [{1}]", account.Key, TaxYearBalance));

            // Starts the chain; each step calls Evaluate again itself, so this single call returns
            // only after End.
            Evaluate();

            // The adaptor's result is returned rather than anything built here; the steps have
            // filled its Results list on the way.
            return Adaptor.AdaptorResult;
        }

        /// <summary>
        /// Base for the steps. A step does its work in Evaluate and must then call ChangeState
        /// followed by the reconciler's Evaluate, or the chain stops at that step.
        /// </summary>
        public abstract class ReconcilerState
        {
            public abstract void Evaluate(ForeignReconciler foreignReconciler);
            /// <summary>
            /// Logs the old and new step names, reading the reconciler's current state before it is
            /// replaced.
            /// </summary>
            protected virtual void ChangeState(ForeignReconciler foreignReconciler, ForeignReconciler.ReconcilerState changeState)
            {
                log.Info("Transitioning from [" + foreignReconciler.state.GetType().Name   + "] to [" + changeState.GetType().Name + "]");

                foreignReconciler.ChangeState(changeState);
            }
        }

        /// <summary>
        /// First step: fixes total payments from the account balance and decides whether the
        /// submitted credits need a mismatch notice.
        /// </summary>
        private class Start: ReconcilerState
        {
            /// <summary>
            /// One shared instance per step class; the steps keep no fields, so sharing them across
            /// reconcilers carries no data between runs.
            /// </summary>
            private static ReconcilerState _State = new Start();
            
            public static ReconcilerState Instance()
            {
                return _State;
            }

            public override void Evaluate(ForeignReconciler foreignReconciler)
            {
                log.Info(string.Format("The CaForm592 TotalWithholding is [{0}]", foreignReconciler.CaForm592.ForeignTotalWithholding));
                log.Info(string.Format("The CaForm592 PriorPayments is [{0}]", foreignReconciler.CaForm592.ForeignPriorPayments));
                log.Info(string.Format("The CaForm592 Allocated is [{0}]", foreignReconciler.CaForm592.ForeignAllocated));
                log.Info(string.Format("The CaForm592 PriorYearCredit is [{0}]", foreignReconciler.CaForm592.ForeignPriorYearCredit));

                ReconcilerState reconcilerState;

                // Sum of the three submitted credit fields; these are nullable, so if any one is
                // null the whole sum is null.
                decimal? calculatedTotalPayments = (foreignReconciler.CaForm592.ForeignPriorPayments + foreignReconciler.CaForm592.ForeignAllocated) + foreignReconciler.CaForm592.ForeignPriorYearCredit;

                log.Info(string.Format("The calculated Total Payments is [{0}]", calculatedTotalPayments));

                // Total payments on the form are replaced by the account balance floored at zero,
                // whatever the submitter entered; a balance of -50.00 gives 0.00. Every later step
                // measures withholding against this value.
                foreignReconciler.CaForm592.ForeignTotalPayments = (foreignReconciler.TaxYearBalance > 0.00M ? foreignReconciler.TaxYearBalance : 0.00M);

                log.Info(string.Format("The CaForm592 Total Payments is set to [{0}]", foreignReconciler.CaForm592.ForeignTotalPayments));

                // Compared with the unfloored balance, so a negative balance still counts against
                // the submitted credits.
                decimal? difference = foreignReconciler.TaxYearBalance - calculatedTotalPayments;

                // A null sum gives a null difference, which is treated as zero and so takes the
                // matching branch. Example: balance 1,200.00 and credits 1,199.40 give 0.60,
                // within tolerance; credits 1,150.00 give 50.00 and go to ImportantMessage.
                decimal differenceValue = (difference == null ? 0.00M : Math.Abs(difference.Value));

                if (Math.Abs(differenceValue) <= 1.00M)
                {
                    log.Info(string.Format("The difference[{0}] between the Tax Year Balance and the calculated TotalPayments is within +/-1.00", differenceValue));
                    reconcilerState =   BalanceDueOrOverPayment.Instance();
                }
                else
                {
                    log.Info(string.Format("The difference[{0}] between the Tax Year Balance and the calculated TotalPayments IS NOT within +/-1.00", differenceValue));
                    reconcilerState = ImportantMessage.Instance();
                }

                // Set the next step and then evaluate it; every step except End closes this way.
                ChangeState(foreignReconciler, reconcilerState);
                foreignReconciler.Evaluate();
            }
        }

        /// <summary>
        /// Chooses between the balance-due branch and the overpayment branch.
        /// </summary>
        private class BalanceDueOrOverPayment : ReconcilerState
        {
            private static ReconcilerState _State = new BalanceDueOrOverPayment();
            
            public static ReconcilerState Instance()
            {
                return _State;
            }

            public override void Evaluate(ForeignReconciler foreignReconciler)
            {
                ReconcilerState reconcilerState;

                // A lifted comparison: if withholding is null the test is false and the
                // overpayment branch is taken. Equal amounts also go to OverPayment, which then
                // yields a zero overpayment.
                if (foreignReconciler.CaForm592.ForeignTotalWithholding > foreignReconciler.CaForm592.ForeignTotalPayments)
                {
                    log.Info(string.Format("The CaForm592 TotalWithholding[{0}] is > TotalPayments[{1}]", foreignReconciler.CaForm592.ForeignTotalWithholding, foreignReconciler.CaForm592.ForeignTotalPayments));
                    reconcilerState =   BalanceDue.Instance();
                }
                else
                {
                    log.Info(string.Format("The CaForm592 TotalWithholding[{0}] IS NOT > TotalPayments[{1}]", foreignReconciler.CaForm592.ForeignTotalWithholding, foreignReconciler.CaForm592.ForeignTotalPayments));
                    reconcilerState = OverPayment.Instance();
                }

                ChangeState(foreignReconciler, reconcilerState);
                foreignReconciler.Evaluate();
            }
        }

        /// <summary>
        /// Reports that the submitted credits disagree with the account records. It changes no form
        /// values, since total payments were already set in Start, and always continues to
        /// BalanceDueOrOverPayment.
        /// </summary>
        private class ImportantMessage : ReconcilerState
        {
            private static ReconcilerState _State = new ImportantMessage();

            public static ReconcilerState Instance()
            {
                return _State;
            }

            public override void Evaluate(ForeignReconciler foreignReconciler)
            {
                ReconcilerState reconcilerState;

                // Same sum as in Start, recomputed because steps pass nothing to each other except
                // through the reconciler and the form.
                decimal? priorTaxCredits = foreignReconciler.CaForm592.ForeignPriorPayments + foreignReconciler.CaForm592.ForeignAllocated + foreignReconciler.CaForm592.ForeignPriorYearCredit;

                // Floored at zero so the figure quoted matches the total payments Start wrote to
                // the form.
                decimal calculatedAccountBalance = (foreignReconciler.TaxYearBalance < 0.00M ? 0.00M : foreignReconciler.TaxYearBalance);

                // A MESSAGE for the submitter, with code zero and no column.
                foreignReconciler.Adaptor.Results.Add(new ValidationResult(
                    0,
                    ValidationResultState.MESSAGE, ""
                    , 0 //no exact field on screen
                    , 0
                    , string.Format("The total tax year credits of ${0:#,0.00} in the '{1}', '{2}' and/or '{3}' fields do not match our records of ${4:#,0.00}, and the Balance Due or Overpayment for this file will be adjusted according to our records."
                        , priorTaxCredits, "Amount Withheld by Another Entity"
                        , "Prior Payments"
                        , "Foreign Prior Year Credit"
                        , calculatedAccountBalance)));
                // The same facts as a COMMENT, worded in the past tense and in the third person.
                foreignReconciler.Adaptor.Results.Add(new ValidationResult(
                    0,
                    ValidationResultState.COMMENT, ""
                    , 0 //no exact field on screen
                    , 0
                    , string.Format("The total tax year credits of ${0:#,0.00} in the SWIFT file fields for  '{1}', '{2}' and/or '{3}' did not match PRINOTRA's records of ${4:#,0.00}, so the Balance Due or Overpayment was adjusted according to PRINOTRA's records."
                        , priorTaxCredits, "Amount Withheld by Another Entity"
                        , "Prior Payments"
                        , "Foreign Prior Year Credit"
                        , calculatedAccountBalance)));

                reconcilerState = BalanceDueOrOverPayment.Instance();

                ChangeState(foreignReconciler, reconcilerState);
                foreignReconciler.Evaluate();
            }
        }

        /// <summary>
        /// Balance-due branch: clears the overpayment-side fields and checks the submitted balance
        /// due against withholding minus total payments.
        /// </summary>
        private class BalanceDue: ReconcilerState
        {
            private static ReconcilerState _State = new BalanceDue();
            
            public static ReconcilerState Instance()
            {
                return _State;
            }

            public override void Evaluate(ForeignReconciler foreignReconciler)
            {
                ReconcilerState reconcilerState;

                // Ensure that an Overpayment cannot exist without a Balance
                // Due and transfer Overpayment and Credit to Next Twx Year.
                if (foreignReconciler.CaForm592.ForeignOverPayment != null && foreignReconciler.CaForm592.ForeignOverPayment > 0.00M)
                {
                    // Only positive values are cleared here and in the two checks below; null or
                    // negative values stay as submitted.
                    log.Info(string.Format("The CaForm592 OverPayment is changed from [{0}] to [0.00]", foreignReconciler.CaForm592.ForeignOverPayment));
                    foreignReconciler.CaForm592.ForeignOverPayment = 0.00M;
                }
                if (foreignReconciler.CaForm592.ForeignCreditToNextYear != null && foreignReconciler.CaForm592.ForeignCreditToNextYear > 0.00M)
                {
                    log.Info(string.Format("The CaForm592 ForeignCreditToNextYear is changed from [{0}] to [0.00]", foreignReconciler.CaForm592.ForeignCreditToNextYear));
                    foreignReconciler.CaForm592.ForeignCreditToNextYear = 0.00M;
                }
                if (foreignReconciler.CaForm592.ForeignRefund != null && foreignReconciler.CaForm592.ForeignRefund > 0.00M)
                {
                    log.Info(string.Format("The CaForm592 ForeignRefund is changed from [{0}] to [0.00]", foreignReconciler.CaForm592.ForeignRefund));
                    foreignReconciler.CaForm592.ForeignRefund = 0.00M;
                }

                // Reached only when withholding exceeds total payments, so this is positive;
                // example: withholding 1,000.00 minus payments 400.00 is 600.00.
                decimal? calculatedBalanceDue = foreignReconciler.CaForm592.ForeignTotalWithholding - foreignReconciler.CaForm592.ForeignTotalPayments;

                // The null fallback keeps the log and the comparison below defined.
                calculatedBalanceDue = (calculatedBalanceDue == null ? 0.00M : calculatedBalanceDue.Value);

                log.Info(string.Format("The calculated BalanceDue is [{0}]", calculatedBalanceDue));

                // Tolerance test written as two bounds: with 600.00 calculated, a submitted 600.80
                // or 599.20 goes to End, while 590.00 goes to Message2421. A null submitted
                // balance fails both bounds and so goes to Message2421.
                if (foreignReconciler.CaForm592.ForeignBalanceDue + 1.00M >= calculatedBalanceDue && foreignReconciler.CaForm592.ForeignBalanceDue - 1.00M <= calculatedBalanceDue)
                {
                    log.Info(string.Format("The difference[{0}] between the calculated BalanceDue and the CaForm592 BalanceDue is within +/-1.00", calculatedBalanceDue - foreignReconciler.CaForm592.ForeignBalanceDue));
                    reconcilerState =   End.Instance();
                }
                else
                {
                    log.Info(string.Format("The difference[{0}] between the calculated BalanceDue and the CaForm592 BalanceDue IS NOT within +/-1.00", calculatedBalanceDue - foreignReconciler.CaForm592.ForeignBalanceDue));
                    reconcilerState = Message2421.Instance();
                }

                ChangeState(foreignReconciler, reconcilerState);
                foreignReconciler.Evaluate();
            }
        }

        /// <summary>
        /// Warns that the balance due was off and overwrites it with the calculated amount.
        /// </summary>
        private class Message2421 : ReconcilerState
        {
            private static ReconcilerState _State = new Message2421();
            
            public static ReconcilerState Instance()
            {
                return _State;
            }

            public override void Evaluate(ForeignReconciler foreignReconciler)
            {
                ReconcilerState reconcilerState;

                // Recomputed because BalanceDue passed its result on only through the choice of
                // this step, not through the form.
                decimal? calculatedBalanceDue = foreignReconciler.CaForm592.ForeignTotalWithholding - foreignReconciler.CaForm592.ForeignTotalPayments;

                calculatedBalanceDue = (calculatedBalanceDue == null ? 0.00M : calculatedBalanceDue.Value);

                // The message code is 100 times the one-based position of this column in the
                // original data table, plus 21; a column at ordinal 23 gives 2421. The column must
                // exist there, since a missing name gives a null column and the Ordinal read
                // throws.
                string columnName = Adaptor1023S.COL_1023S_FOREIGN_BALANCE_DUE;

                //column number
                int colNum = foreignReconciler.Adaptor.OriginalDataTable.Columns[columnName].Ordinal + 1;               
                //base code
                int compositeCode = 0;
                //base field offset
                int badValueCompositeCode = compositeCode + (100 * (colNum));
                //2421, by convention
                int message2421 = badValueCompositeCode + 21;

                // The WARNING carries the column name and position so it can be tied to the field;
                // both texts quote the submitted balance due, which is still on the form because
                // it is overwritten only afterwards.
                foreignReconciler.Adaptor.Results.Add(new ValidationResult(
                    message2421
                    , ValidationResultState.WARNING
                    , columnName
                    , 2
                    , colNum
                    , string.Format("The [{0:#,0.00}] amount in the '{1}' field does not match our calculation of [{2:#,0.00}] and the '{3}' has been changed to [{4:#,0.00}].", 
                                                foreignReconciler.CaForm592.ForeignBalanceDue,
                                                "Foreign Balance Due",
                                                calculatedBalanceDue, "Foreign Balance Due", calculatedBalanceDue)));

                foreignReconciler.Adaptor.Results.Add(new ValidationResult(0, ValidationResultState.COMMENT,
                    "",
                    0,
                    0,
                    string.Format("The [{0:#,0.00}] amount in the '{1}' SWIFT file field did not match PRINOTRA's calculation of [{2:#,0.00}] and the '{3}' was changed to [{4:#,0.00}].",
                                                 foreignReconciler.CaForm592.ForeignBalanceDue,
                                                 "Foreign Balance Due",
                                                 calculatedBalanceDue, "Foreign Balance Due", calculatedBalanceDue)));

                // Floored at zero; the branch then goes straight to End without touching credit or
                // refund.
                foreignReconciler.CaForm592.ForeignBalanceDue = (calculatedBalanceDue < 0.00M ? 0.00M : calculatedBalanceDue);

                log.Info(string.Format("The CaForm592 BalanceDue is set to [{0}]", foreignReconciler.CaForm592.ForeignBalanceDue));

                reconcilerState =   End.Instance();

                ChangeState(foreignReconciler, reconcilerState);
                foreignReconciler.Evaluate();
            }
        }

        /// <summary>
        /// Overpayment branch: clears any balance due, writes the calculated overpayment to the
        /// form, then hands over to the credit-to-next-year checks.
        /// </summary>
        private class OverPayment: ReconcilerState
        {
            private static ReconcilerState _State = new OverPayment();
            
            public static ReconcilerState Instance()
            {
                return _State;
            }

            public override void Evaluate(ForeignReconciler foreignReconciler)
            {
                ReconcilerState reconcilerState;

                // Ensure that a Balance Due cannot exist with an Overpayment and
                // transfer BalanceDue Twx Year.
                if (foreignReconciler.CaForm592.ForeignBalanceDue > 0.00M)
                {
                    // Only a positive balance due is cleared; null or negative stays.
                    log.Info(string.Format("The CaForm592 ForeignBalanceDue is changed from [{0}] to [0.00]", foreignReconciler.CaForm592.ForeignBalanceDue));
                    foreignReconciler.CaForm592.ForeignBalanceDue = 0.00M;
                }

                // Total payments minus withholding; never negative here because this branch is
                // taken when withholding is not greater than payments, and null when withholding
                // is null.
                decimal? calculatedOverPayment = foreignReconciler.CaForm592.ForeignTotalPayments - foreignReconciler.CaForm592.ForeignTotalWithholding;

                // Stored on the reconciler with null turned to zero, for the credit and message
                // steps that follow to read.
                foreignReconciler.CalculatedOverPayment = (calculatedOverPayment == null ? 0.00M : calculatedOverPayment.Value);

                log.Info(string.Format("The calculated OverPayment is [{0}]", foreignReconciler.CalculatedOverPayment));

                // A null submitted overpayment makes the difference null, which counts as zero and
                // passes. Example: payments 1,500.00 and withholding 1,000.00 give 500.00; a
                // submitted 480.00 leaves 20.00 and goes to Message2521.
                decimal? difference = foreignReconciler.CalculatedOverPayment - foreignReconciler.CaForm592.ForeignOverPayment;

                decimal differenceValue = (difference == null ? 0.00M : difference.Value);

                // The form takes the calculated value, still nullable, before the branch is
                // chosen, so Message2521 must take the submitted figure from the original data
                // table.
                foreignReconciler.CaForm592.ForeignOverPayment = calculatedOverPayment;

                log.Info(string.Format("The CaForm592 OverPayment is set to [{0}]", foreignReconciler.CaForm592.ForeignOverPayment));

                if (Math.Abs(differenceValue) <= 1.00M)
                {
                    log.Info(string.Format("The difference[{0}] between the calculated OverPayment and the CaForm592 OverPayment is within +/-1.00", differenceValue));
                    reconcilerState =   CreditToNextYear.Instance();
                }
                else
                {
                    log.Info(string.Format("The difference[{0}] between the calculated OverPayment and the CaForm592 OverPayment IS NOT within +/-1.00", differenceValue));
                    reconcilerState = Message2521.Instance();
                }

                ChangeState(foreignReconciler, reconcilerState);
                foreignReconciler.Evaluate();
            }
        }

        /// <summary>
        /// Warns that the submitted overpayment differed from the calculation; the form already
        /// holds the new value.
        /// </summary>
        private class Message2521 : ReconcilerState
        {
            private static ReconcilerState _State = new Message2521();
            
            public static ReconcilerState Instance()
            {
                return _State;
            }

            public override void Evaluate(ForeignReconciler foreignReconciler)
            {
                ReconcilerState reconcilerState;


                // Code built as in Message2421: 100 times the column's one-based position, plus
                // 21.
                string columnName = Adaptor1023S.COL_1023S_FOREIGN_OVERPAYMENT;

                //column number
                int colNum = foreignReconciler.Adaptor.OriginalDataTable.Columns[columnName].Ordinal + 1;               
                //base code
                int compositeCode = 0;
                //base field offset
                int badValueCompositeCode = compositeCode + (100 * (colNum));
                //2521, by convention
                int message2521 = badValueCompositeCode + 21;

                // Reads the submitted amount from the first row as text, because the form field
                // has been overwritten, as the adaptor reads currency: a leading $ and commas are
                // dropped, and an empty string, which is also what DBNull converts to, is 0.00.
                decimal? foreignOverpayment = Adaptor1023S.ParseCurrency(foreignReconciler.Adaptor.OriginalDataTable.Rows[0][Adaptor1023S.COL_1023S_FOREIGN_OVERPAYMENT].ToString());

                // Both texts quote the submitted figure, the calculated overpayment kept on the
                // reconciler, and the value now on the form.
                foreignReconciler.Adaptor.Results.Add(new ValidationResult(
                    message2521
                    , ValidationResultState.WARNING
                    , columnName
                    , 2
                    , colNum
                    , string.Format("The [{0:#,0.00}] amount in the '{1}' field does not match our calculation of [{2:#,0.00}] and the '{3}' has been changed to [{4:#,0.00}].", foreignOverpayment
                        , "Foreign Overpayment"
                        , foreignReconciler.CalculatedOverPayment
                        , "Foreign Overpayment"
                        , foreignReconciler.CaForm592.ForeignOverPayment)));

                foreignReconciler.Adaptor.Results.Add(new ValidationResult(
                    0
                    ,ValidationResultState.COMMENT
                    , ""
                    , 0 //no exact field on screen
                    , 0
                    , string.Format("The [{0:#,0.00}] amount in the '{1}' SWIFT file field did not match PRINOTRA's calculation of [{2:#,0.00}] and the '{3}' was changed to [{4:#,0.00}].", foreignOverpayment
                        , "Foreign Overpayment"
                        , foreignReconciler.CalculatedOverPayment
                        , "Foreign Overpayment"
                        , foreignReconciler.CaForm592.ForeignOverPayment)));

                // Continues to the credit checks whatever the size of the gap.
                reconcilerState =   CreditToNextYear.Instance();

                ChangeState(foreignReconciler, reconcilerState);
                foreignReconciler.Evaluate();
            }
        }

        /// <summary>
        /// Checks whether the submitted credit to next year already equals the whole calculated
        /// overpayment.
        /// </summary>
        private class CreditToNextYear: ReconcilerState
        {
            private static ReconcilerState _State = new CreditToNextYear();
            
            public static ReconcilerState Instance()
            {
                return _State;
            }

            public override void Evaluate(ForeignReconciler foreignReconciler)
            {
                log.Info(string.Format("The CaForm592 CreditToNextYear is [{0}]", foreignReconciler.CaForm592.ForeignCreditToNextYear));
                log.Info(string.Format("The CaForm592 OverPayment is [{0}]", foreignReconciler.CaForm592.ForeignOverPayment));

                ReconcilerState reconcilerState;

                // A null credit gives a null difference, counted as zero. Example: overpayment
                // 500.00 and credit 500.50 go to CalculateRefund; credit 300.00 gives 200.00 and
                // goes to CreditToNextYearSub1.
                decimal? difference = foreignReconciler.CalculatedOverPayment - foreignReconciler.CaForm592.ForeignCreditToNextYear;

                decimal differenceValue = (difference == null ? 0.00M : difference.Value);

                if (Math.Abs(differenceValue) <= 1.00M)
                {
                    log.Info(string.Format("The difference[{0}] between the CaForm592 OverPayment and the CaForm592 CreditToNextYear is within +/-1.00", differenceValue));
                    reconcilerState =   CalculateRefund.Instance();
                }
                else
                {
                    log.Info(string.Format("The difference[{0}] between the CaForm592 OverPayment and the CaForm592 CreditToNextYear IS NOT within +/-1.00", differenceValue));
                    reconcilerState = CreditToNextYearSub1.Instance();
                }

                ChangeState(foreignReconciler, reconcilerState);
                foreignReconciler.Evaluate();
            }
        }

        /// <summary>
        /// Reached when the credit is more than 1.00 away from the overpayment; decides whether it
        /// is too high or too low.
        /// </summary>
        private class CreditToNextYearSub1: ReconcilerState
        {
            private static ReconcilerState _State = new CreditToNextYearSub1();
            
            public static ReconcilerState Instance()
            {
                return _State;
            }

            public override void Evaluate(ForeignReconciler foreignReconciler)
            {
                log.Info(string.Format("The CaForm592 OverPayment is [{0}]", foreignReconciler.CaForm592.ForeignOverPayment));

                ReconcilerState reconcilerState;

                // A credit above the overpayment goes to Message2621 to be cut down; a lower
                // credit, or a null one since the lifted comparison is then false, goes to
                // RefundRequest.
                if (foreignReconciler.CaForm592.ForeignCreditToNextYear > foreignReconciler.CalculatedOverPayment)
                {
                    log.Info(string.Format("The CaForm592 CreditToNextYear[{0}] > calculated OverPayment[{1}]", foreignReconciler.CaForm592.ForeignCreditToNextYear, foreignReconciler.CalculatedOverPayment));
                    reconcilerState = Message2621.Instance();
                }
                else
                {
                    log.Info(string.Format("The CaForm592 CreditToNextYear[{0}] IS NOT > calculated OverPayment[{1}]", foreignReconciler.CaForm592.ForeignCreditToNextYear, foreignReconciler.CalculatedOverPayment));
                    reconcilerState = RefundRequest.Instance();
                }

                ChangeState(foreignReconciler, reconcilerState);
                foreignReconciler.Evaluate();
            }
        }

        /// <summary>
        /// With the credit below the overpayment, the rest may be a requested refund; only a
        /// positive submitted refund keeps the credit as submitted.
        /// </summary>
        private class RefundRequest: ReconcilerState
        {
            private static ReconcilerState _State = new RefundRequest();
            
            public static ReconcilerState Instance()
            {
                return _State;
            }

            public override void Evaluate(ForeignReconciler foreignReconciler)
            {
                log.Info(string.Format("The CaForm592 Refund is [{0}]", foreignReconciler.CaForm592.ForeignRefund));

                ReconcilerState reconcilerState;

                // A positive refund goes to CalculateRefund, which sets refund to overpayment
                // minus credit. A zero, negative or null refund goes to Message2622, which credits
                // the whole overpayment to next year.
                if (foreignReconciler.CaForm592.ForeignRefund > 0.00M)
                {
                    log.Info(string.Format("The CaForm592 Refund[{0}] > [0.00M]", foreignReconciler.CaForm592.ForeignRefund));
                    reconcilerState =   CalculateRefund.Instance();
                }
                else
                {
                    log.Info(string.Format("The CaForm592 Refund[{0}] IS NOT > [0.00M]", foreignReconciler.CaForm592.ForeignRefund));
                    reconcilerState = Message2622.Instance();
                }

                ChangeState(foreignReconciler, reconcilerState);
                foreignReconciler.Evaluate();
            }
        }

        private class Message2622: ReconcilerState
        {
            private static ReconcilerState _State = new Message2622();
            
            public static ReconcilerState Instance()
            {
                return _State;
            }

            /// <summary>
            /// Runs when no refund was asked for and the credit fell short of the overpayment.
            /// </summary>
            public override void Evaluate(ForeignReconciler foreignReconciler)
            {

                // Set first, so the messages below quote the new credit, while the submitted
                // credit comes from the original data table.
                foreignReconciler.CaForm592.ForeignCreditToNextYear = foreignReconciler.CalculatedOverPayment;

                log.Info(string.Format("The CaForm592 CreditToNextYear is set to [{0}]", foreignReconciler.CaForm592.ForeignCreditToNextYear));

                ReconcilerState reconcilerState;

                // Code built as 100 times the column's one-based position, plus 22.
                string columnName = Adaptor1023S.COL_1023S_FOREIGN_CREDIT_TO_NEXT_YEAR;

                //column number
                int colNum = foreignReconciler.Adaptor.OriginalDataTable.Columns[columnName].Ordinal + 1;               
                //base code
                int compositeCode = 0;
                //base field offset
                int badValueCompositeCode = compositeCode + (100 * (colNum));
                //2622, by convention
                int message2622 = badValueCompositeCode + 22;

                // Same reading rule as in Message2521: read as currency, empty or DBNull as 0.00.
                decimal? foreignCreditToNextYear = Adaptor1023S.ParseCurrency(foreignReconciler.Adaptor.OriginalDataTable.Rows[0][Adaptor1023S.COL_1023S_FOREIGN_CREDIT_TO_NEXT_YEAR].ToString());

                // Quotes the overpayment on the form, the submitted credit and the new credit.
                foreignReconciler.Adaptor.Results.Add(new ValidationResult(
                    message2622
                    , ValidationResultState.WARNING
                    , columnName
                    , 2
                    , colNum
                    , string.Format("The calculated '{0}' amount of [{1:#,0.00}] exceeds the '{2}' field of [{3:#,0.00}], and the '{4}' has been changed to [{5:#,0.00}]."
                            , "Foreign Overpayment"
                            , foreignReconciler.CaForm592.ForeignOverPayment
                            , "Foreign Credit to Next Year"
                            , foreignCreditToNextYear
                            , "Foreign Credit to Next Year"
                            , foreignReconciler.CaForm592.ForeignCreditToNextYear)));

                foreignReconciler.Adaptor.Results.Add(new ValidationResult(
                    0,
                    ValidationResultState.COMMENT
                    , ""
                    , 0 //no exact field on screen
                    , 0
                    , string.Format("The PRINOTRA calculated '{0}' amount of [{1:#,0.00}] exceeded the '{2}' SWIFT file field of [{3:#,0.00}], and the '{4}' was changed to [{5:#,0.00}]."
                            , "Foreign Overpayment"
                            , foreignReconciler.CaForm592.ForeignOverPayment
                            , "Foreign Credit to Next Year"
                            , foreignCreditToNextYear
                            , "Foreign Credit to Next Year"
                            , foreignReconciler.CaForm592.ForeignCreditToNextYear)));

                // With the credit now equal to the whole overpayment, the refund calculated next
                // comes to 0.00 unless the overpayment is null.
                reconcilerState =   CalculateRefund.Instance();

                ChangeState(foreignReconciler, reconcilerState);
                foreignReconciler.Evaluate();
            }

        }

        /// <summary>
        /// Cuts a credit to next year that exceeds the overpayment down to the overpayment.
        /// </summary>
        private class Message2621: ReconcilerState
        {
            private static ReconcilerState _State = new Message2621();
            
            public static ReconcilerState Instance()
            {
                return _State;
            }

            public override void Evaluate(ForeignReconciler foreignReconciler)
            {
                ReconcilerState reconcilerState;

                // Code built as 100 times the column's one-based position, plus 21.
                string columnName = Adaptor1023S.COL_1023S_FOREIGN_CREDIT_TO_NEXT_YEAR;

                //column number
                int colNum = foreignReconciler.Adaptor.OriginalDataTable.Columns[columnName].Ordinal + 1;               
                //base code
                int compositeCode = 0;
                //base field offset
                int badValueCompositeCode = compositeCode + (100 * (colNum));
                //2621, by convention
                int message2621 = badValueCompositeCode + 21;

                // Submitted credit taken from the original data table before the form field is
                // overwritten below; same empty and DBNull rule as the other message steps.
                decimal? foreignCreditToNextYear = Adaptor1023S.ParseCurrency(foreignReconciler.Adaptor.OriginalDataTable.Rows[0][Adaptor1023S.COL_1023S_FOREIGN_CREDIT_TO_NEXT_YEAR].ToString());

                //set the value before posting the validation messages
                foreignReconciler.CaForm592.ForeignCreditToNextYear = foreignReconciler.CaForm592.ForeignOverPayment;

                // Copied from the form's overpayment rather than CalculatedOverPayment, so a null
                // overpayment leaves the credit null. Example: overpayment 500.00 and submitted
                // credit 650.00 leave a credit of 500.00.
                log.Info(string.Format("The CaForm592 CreditToNextYear is set to [{0}]", foreignReconciler.CaForm592.ForeignCreditToNextYear));

                // The new credit is quoted twice, once as the calculated overpayment and once as
                // the changed credit, since the two are now equal.
                foreignReconciler.Adaptor.Results.Add(new ValidationResult(
                    message2621
                    , ValidationResultState.WARNING
                    , "Foreign Credit to Next Year"
                    , 2
                    , colNum
                    , string.Format("The [{0:#,0.00}] amount in the '{1}' field exceeds the calculated '{2}' of [{3:#,0.00}], and the '{4}' has been changed to [{5:#,0.00}]."
                            , foreignCreditToNextYear
                            , "Foreign Credit to Next Year"
                            , "Foreign Overpayment"
                            , foreignReconciler.CaForm592.ForeignCreditToNextYear
                            , "Foreign Credit to Next Year"
                            , foreignReconciler.CaForm592.ForeignCreditToNextYear)));

                foreignReconciler.Adaptor.Results.Add(new ValidationResult(
                    0,
                    ValidationResultState.COMMENT
                    , ""
                    , 0 //no exact field on screen
                    , 0
                    , string.Format("The [{0:#,0.00}] amount in the '{1}' field of the SWIFT file exceeded the calculated '{2}' of [{3:#,0.00}], and the '{4}' was changed to [{5:#,0.00}]."
                            , foreignCreditToNextYear
                            , "Foreign Credit to Next Year"
                            , "Foreign Overpayment"
                            , foreignReconciler.CaForm592.ForeignCreditToNextYear
                            , "Foreign Credit to Next Year"
                            , foreignReconciler.CaForm592.ForeignCreditToNextYear)));

                // The refund calculated next comes to 0.00 unless the overpayment is null.
                reconcilerState =   CalculateRefund.Instance();

                ChangeState(foreignReconciler, reconcilerState);
                foreignReconciler.Evaluate();
            }
        }

        /// <summary>
        /// Sets the refund to overpayment minus credit to next year and reports which way the
        /// submitted refund was off.
        /// </summary>
        private class CalculateRefund: ReconcilerState
        {
            private static ReconcilerState _State = new CalculateRefund();
            
            public static ReconcilerState Instance()
            {
                return _State;
            }

            public override void Evaluate(ForeignReconciler foreignReconciler)
            {
                ReconcilerState reconcilerState;

                // Both operands are form fields as the earlier steps left them; example:
                // overpayment 500.00 and credit 300.00 give a refund of 200.00.
                decimal? CalculatedRefund = foreignReconciler.CaForm592.ForeignOverPayment - foreignReconciler.CaForm592.ForeignCreditToNextYear;

                log.Info(string.Format("The calculated OverPayment is [{0}]", foreignReconciler.CalculatedOverPayment));
                log.Info(string.Format("The CaForm592 CreditToNextYear is [{0}]", foreignReconciler.CaForm592.ForeignCreditToNextYear));

                log.Info(string.Format("The CaForm592 Refund is [{0}]", foreignReconciler.CaForm592.ForeignRefund));
                log.Info(string.Format("The calculated Refund is [{0}]", CalculatedRefund));

                // Signed difference: with 200.00 calculated, a submitted 150.00 gives 50.00 and
                // goes to Message2724, 260.00 gives -60.00 and goes to Message2723, and 199.50
                // ends. A null on either side counts as zero.
                decimal? difference = CalculatedRefund - foreignReconciler.CaForm592.ForeignRefund;

                difference = (difference == null ? 0.00M : difference.Value);
                
                if ( difference > 1.00M )
                {
                    log.Info(string.Format("The difference[{0}] between the calculated Refund and the CaForm592 Refund is > 1.00", difference));
                    reconcilerState = Message2724.Instance();
                }
                else if ( difference < -1.00M )
                {
                    log.Info(string.Format("The difference[{0}] between the calculated Refund and the CaForm592 Refund is < -1.00", difference));
                    reconcilerState = Message2723.Instance();
                }
                else
                {
                    log.Info(string.Format("The difference[{0}] between the calculated Refund and the CaForm592 Refund is within +/-1.00", difference));
                    reconcilerState =   End.Instance();
                }

                // Written after the branch is chosen but before the next step runs, so the message
                // steps quote the new refund and read the submitted one from the original data
                // table.
                foreignReconciler.CaForm592.ForeignRefund =  CalculatedRefund;

                log.Info(string.Format("The CaForm592 Refund is set to [{0}]", foreignReconciler.CaForm592.ForeignRefund));

                // Both message steps return here; on that pass the form refund equals the
                // calculated refund, the difference is zero or null, and the chain goes to End, so
                // this step runs at most twice.
                ChangeState(foreignReconciler, reconcilerState);
                foreignReconciler.Evaluate();
            }
        }

        /// <summary>
        /// The submitted refund was more than 1.00 above the calculation.
        /// </summary>
        private class Message2723: ReconcilerState
        {
            private static ReconcilerState _State = new Message2723();
            
            public static ReconcilerState Instance()
            {
                return _State;
            }

            public override void Evaluate(ForeignReconciler foreignReconciler)
            {
                ReconcilerState reconcilerState;

                // Code built as 100 times the column's one-based position, plus 23.
                string columnName = Adaptor1023S.COL_1023S_FOREIGN_REFUND;

                //column number
                int colNum = foreignReconciler.Adaptor.OriginalDataTable.Columns[columnName].Ordinal + 1;               
                //base code
                int compositeCode = 0;
                //base field offset
                int badValueCompositeCode = compositeCode + (100 * (colNum));
                //2723, by convention
                int message2723 = badValueCompositeCode + 23;

                // Submitted refund read back from the first row with the same empty and DBNull
                // rule; the form already holds the calculated refund.
                decimal? foreignRefund = Adaptor1023S.ParseCurrency(foreignReconciler.Adaptor.OriginalDataTable.Rows[0][Adaptor1023S.COL_1023S_FOREIGN_REFUND].ToString());

                // The calculated refund is quoted twice, once without number formatting.
                foreignReconciler.Adaptor.Results.Add(new ValidationResult(
                    message2723
                    , ValidationResultState.WARNING
                    , columnName
                    , 2
                    , colNum
                    , string.Format("The '{0}' field of [{1:#,0.00}] exceeds the calculated '{2}' of [{3}], and the '{4}' has been changed to [{5:#,0.00}].", "Foreign Refund",
                                                foreignRefund,
                                                "Foreign Refund",
                                                foreignReconciler.CaForm592.ForeignRefund,
                                                 "Foreign Refund",
                                    foreignReconciler.CaForm592.ForeignRefund)));

                foreignReconciler.Adaptor.Results.Add(new ValidationResult(0, ValidationResultState.COMMENT,
                    "",
                    0,
                    0,
                    string.Format("The '{0}' SWIFT file field of [{1:#,0.00}] exceeded the PRINOTRA calculated '{2}' of [{3}], and the '{4}' was changed to [{5:#,0.00}].", "Foreign Refund",
                                                foreignRefund,
                                                "Foreign Refund",
                                                foreignReconciler.CaForm592.ForeignRefund,
                                                 "Foreign Refund",
                                    foreignReconciler.CaForm592.ForeignRefund)));

                // Returns to CalculateRefund, which now finds no difference and ends the chain.
                reconcilerState =   CalculateRefund.Instance();

                ChangeState(foreignReconciler, reconcilerState);
                foreignReconciler.Evaluate();
            }
        }

        /// <summary>
        /// The submitted refund was more than 1.00 below the calculation.
        /// </summary>
        private class Message2724: ReconcilerState
        {
            private static ReconcilerState _State = new Message2724();
            
            public static ReconcilerState Instance()
            {
                return _State;
            }

            public override void Evaluate(ForeignReconciler foreignReconciler)
            {
                ReconcilerState reconcilerState;

                // Code built as 100 times the column's one-based position, plus 24.
                string columnName = Adaptor1023S.COL_1023S_FOREIGN_REFUND;

                //column number
                int colNum = foreignReconciler.Adaptor.OriginalDataTable.Columns[columnName].Ordinal + 1;               
                //base code
                int compositeCode = 0;
                //base field offset
                int badValueCompositeCode = compositeCode + (100 * (colNum));
                //2724, by convention
                int message2724 = badValueCompositeCode + 24;

                // Same reading rule as the other message steps: read as currency, empty or DBNull
                // as 0.00.
                decimal? foreignRefund = Adaptor1023S.ParseCurrency(foreignReconciler.Adaptor.OriginalDataTable.Rows[0][Adaptor1023S.COL_1023S_FOREIGN_REFUND].ToString());

                // The calculated refund is quoted first and again as the changed value, with the
                // submitted refund between them.
                foreignReconciler.Adaptor.Results.Add(new ValidationResult(
                    message2724
                    , ValidationResultState.WARNING
                    , columnName
                    , 2
                    , colNum
                    , string.Format("The calculated '{0}' amount of [{1:#,0.00}] exceeds the '{2}' field of [{3:#,0.00}], and the '{4}' has been changed to [{5:#,0.00}].", "Foreign Refund",
                                                foreignReconciler.CaForm592.ForeignRefund,
                                                "Foreign Refund",
                                                foreignRefund,
                                                 "Foreign Refund",
                                                foreignReconciler.CaForm592.ForeignRefund)));

                foreignReconciler.Adaptor.Results.Add(new ValidationResult(0, ValidationResultState.COMMENT,
                    "",
                    0,
                    0,
                    string.Format("The PRINOTRA calculated '{0}' amount of [{1:#,0.00}] exceeded the '{2}' SWIFT file field of [{3:#,0.00}], and the '{4}' was changed to [{5:#,0.00}].", "Foreign Refund",
                                                foreignReconciler.CaForm592.ForeignRefund,
                                                "Foreign Refund",
                                                foreignRefund,
                                                 "Foreign Refund",
                                                foreignReconciler.CaForm592.ForeignRefund)));

                // Returns to CalculateRefund, which now finds no difference and ends the chain.
                reconcilerState =   CalculateRefund.Instance();

                ChangeState(foreignReconciler, reconcilerState);
                foreignReconciler.Evaluate();
            }
        }
        
        /// <summary>
        /// Terminal step: its empty Evaluate neither changes state nor calls back, which unwinds
        /// the nested calls back to Reconcile.
        /// </summary>
        private class End: ReconcilerState
        {
            private static ReconcilerState _State = new End();
            
            public static ReconcilerState Instance()
            {
                return _State;
            }

            public override void Evaluate(ForeignReconciler foreignReconciler)
            {
            }
        }

        /// <summary>
        /// Runs the current step; the steps call this again after each ChangeState, so the call
        /// depth equals the number of steps passed through.
        /// </summary>
        private void Evaluate()
        {
            state.Evaluate(this);
        }

        /// <summary>
        /// Plain assignment; the transition log is written by ReconcilerState.ChangeState, which is
        /// the route the steps use.
        /// </summary>
        private void ChangeState(ReconcilerState changeState)
        {
            state = changeState;
        }

        /// <summary>
        /// These private accessors give the nested step classes, which can reach private members of
        /// the enclosing class, access to the shared run data.
        /// </summary>
        private ICaForm592 CaForm592
        {
            get
            {
                return _CaForm592;
            }
        }

        private IAdaptor Adaptor
        {
            get
            {
                return _Adaptor;
            }
        }

        private decimal TaxYearBalance
        {
         	get { return _TaxYearBalance; }
        }

        /// <summary>
        /// The only writable accessor; the OverPayment step is its sole writer.
        /// </summary>
        private decimal CalculatedOverPayment
        {
            get { return _CalculatedOverPayment; }
            set { _CalculatedOverPayment = value; }
        }
    }
}
