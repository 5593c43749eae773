/*
 * Reconciles a domestic form against stored records as a small state machine. Reconcile matches
 * the form's withholding agent to a stored account and reads that account's balance for the form's
 * tax year. It then starts at Start, and each state does its work, picks the next state and
 * re-enters Evaluate until End stops the chain. When the credits and the balance differ by more
 * than 1.00, the path goes through ImportantMessage, which adds two results to the adaptor, before
 * BalanceDue writes the form's balance due. The states are shared singletons with no fields, so
 * all per-run data lives on the reconciler.
 */
using System;
using Prinotra.Ixmedor.BusinessObject.Account;
using Prinotra.Ixmedor.DataSource.Internal.Nrws;
using Prinotra.Ixmedor.Data.Providers.NHibernate;
using log4net;

namespace Prinotra.Ixmedor.DataSource.External.Swift592
{
    public class DomesticReconciler : IReconciler
    {
        /// <summary>
        /// Uses the Reconciler type as the logger name, so these messages are grouped under the
        /// selector's logger.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(Reconciler));

        public DomesticReconciler(ICaForm592 caForm592, IAdaptor adaptor)
        {
            log4net.Config.XmlConfigurator.Configure();
            this._CaForm592 = caForm592;
            this._Adaptor = adaptor;
        }

        #region Member Variables
        // FacilitatorState
        private FacilitatorState state;

        // CaForm592
        private ICaForm592 _CaForm592;

        // Adaptor holding results
        private IAdaptor _Adaptor = null;

        // TaxYearBalance
        private decimal _TaxYearBalance = 0.00M;
        #endregion

        #region Implementation of IReconciler (and Methods)
        public AdaptorResult Reconcile()
        {
            state = Start.Instance();
            log.Info(String.Format("Transitioning to [{0}]", state.GetType().Name));

            // A new account from the NHibernate-backed factory is filled from the form's
            // withholding agent through Clone and handed to TaxPayerMatcher; the account that
            // Match returns replaces it and supplies the Key and the tax-year balance.
            TaxPayerMatcher taxPayerMatcher = new TaxPayerMatcher();
            Prinotra.Ixmedor.DataSource.Internal.Nrws.BusinessObjectFactory nrwsFactory = new Prinotra.Ixmedor.DataSource.Internal.Nrws.BusinessObjectFactory(new NHibernateDaoProvider());

            Prinotra.Ixmedor.DataSource.Internal.IAccount nrwsAccount = nrwsFactory.New<Account>();
            nrwsAccount.Clone(this._CaForm592.WithholdAgent);

            nrwsAccount = taxPayerMatcher.Match(nrwsAccount);
            // Must be set before Evaluate, because Start and ImportantMessage read it.
            this._TaxYearBalance = nrwsAccount.TaxYearBalance(_CaForm592.TaxYear);

            log.Info(String.Format("The current TaxYearBalance for Account[#{0}] is [{1}]", nrwsAccount.Key, TaxYearBalance));

            // Runs the whole chain synchronously; when it returns the state is End and any
            // messages are already in Adaptor.Results.
            this.Evaluate();

            return Adaptor.AdaptorResult;
        }

        private void Evaluate()
        {
            // Dispatches to the current state; each state calls this again after ChangeState, so
            // the recursion is as deep as the number of steps, at most four.
            state.Evaluate(this);
        }

        private void ChangeState(FacilitatorState changeState)
        {
            state = changeState;
        }
        #endregion

        #region Properties
        private ICaForm592 CaForm592
        {
            get { return _CaForm592; }
        }

        private IAdaptor Adaptor
        {
            get { return _Adaptor; }
        }

        private decimal TaxYearBalance
        {
            get { return _TaxYearBalance; }
        }
        #endregion

        #region class FacilitatorState
        public abstract class FacilitatorState
        {
            public abstract void Evaluate(DomesticReconciler reconciler);

            /// <summary>
            /// Logs the transition and replaces the reconciler's state. A state must call this
            /// before re-entering Evaluate, or the same state would run again without end.
            /// </summary>
            protected virtual void ChangeState(DomesticReconciler reconciler, FacilitatorState changeState)
            {
                log.Info("Transitioning from [" + reconciler.state.GetType().Name + "] to [" + changeState.GetType().Name + "]");
                reconciler.ChangeState(changeState);
            }
        }
        #endregion

        /// <summary>
        /// Start State
        /// </summary>
        #region private class Start : FacilitatorState
        private class Start : FacilitatorState
        {
            /// <summary>
            /// Shared by all reconcilers; states hold no fields, so sharing carries no data from
            /// one run to another.
            /// </summary>
            private static FacilitatorState _State = new Start();

            public static FacilitatorState Instance()
            {
                return _State;
            }

            public override void Evaluate(DomesticReconciler domesticReconciler)
            {
                log.Info(String.Format("The CaForm592 CaSourceIncome is [{0}]", domesticReconciler.CaForm592.DomesticCaSourceIncome));
                log.Info(String.Format("The CaForm592 TotalWithholding is [{0}]", domesticReconciler.CaForm592.DomesticTotalWithholding));
                log.Info(String.Format("The CaForm592 PriorPayments is [{0}]", domesticReconciler.CaForm592.DomesticPriorPayments));
                log.Info(String.Format("The CaForm592 Allocated is [{0}]", domesticReconciler.CaForm592.DomesticAllocated));

                FacilitatorState nextState;
                // Total credits are prior payments plus the allocated amount; withholding takes no
                // part in this comparison.
                decimal totalPayments = domesticReconciler.CaForm592.DomesticPriorPayments + domesticReconciler.CaForm592.DomesticAllocated;
                log.Info(String.Format("The CaForm592 TotalPayments are [{0}]", totalPayments));

                // A negative balance counts as zero. Balance 500.00 against 300.00 prior and
                // 199.50 allocated gives a difference of 0.50 and goes straight to BalanceDue.
                // Balance -20.00 against credits of 2.00 compares 0 with 2.00, a difference of
                // 2.00, and goes through ImportantMessage.
                decimal taxYearBalance = domesticReconciler.TaxYearBalance < 0.00M ? 0.00M : domesticReconciler.TaxYearBalance;
                decimal? difference = Math.Abs(taxYearBalance - totalPayments);

                // A difference of exactly 1.00 still counts as matching.
                if (difference <= 1.00M)
                {
                    log.Info(String.Format("The difference[{0}] between the Tax Year Balance and the CaForm592 TotalPayments is within +/-1.00", difference));
                    nextState = BalanceDue.Instance();
                }
                else
                {
                    log.Info(String.Format("The difference[{0}] between the Tax Year Balance and the CaForm592 TotalPayments IS NOT within +/-1.00", difference));
                    nextState = ImportantMessage.Instance();
                }

                ChangeState(domesticReconciler, nextState);
                domesticReconciler.Evaluate();
            }
        }
        #endregion

        /// <summary>
        /// ImportantMessage State
        /// </summary>
        #region private class ImportantMessage : FacilitatorState
        private class ImportantMessage : FacilitatorState
        {
            private static FacilitatorState _State = new ImportantMessage();

            public static FacilitatorState Instance()
            {
                return _State;
            }

            public override void Evaluate(DomesticReconciler domesticReconciler)
            {
                FacilitatorState nextState;
                decimal taxYearBalance = domesticReconciler.TaxYearBalance < 0.00M ? 0.00M : domesticReconciler.TaxYearBalance;


                // The first result is a MESSAGE and the second a COMMENT. Both cite the form's
                // credits and the zero-floored balance, formatted with thousands separators and
                // two decimals, so 1234.5 prints as 1,234.50.
                domesticReconciler.Adaptor.Results.Add(new ValidationResult(
                    0,
                    ValidationResultState.MESSAGE,
                    "",
                    0,
                    0,
                    String.Format("The total tax year credits of ${0:#,0.00} in the '{1}', '{2}' and/or '{3}' fields do not match our records of ${4:#,0.00}, and the Balance Due or Overpayment for this file will be adjusted according to our records.",
                    domesticReconciler.CaForm592.DomesticPriorPayments + domesticReconciler.CaForm592.DomesticAllocated, "Amount Withheld by Another Entity", "Prior Payments", "Foreign Prior Year Credit", taxYearBalance)));

                domesticReconciler.Adaptor.Results.Add(new ValidationResult(
                    0,
                    ValidationResultState.COMMENT,
                    "",
                    0,
                    0,
                    String.Format("The total tax year credits of ${0:#,0.00} in the SWIFT file fields for '{1}', '{2}' and/or '{3}' did not match PRINOTRA's records of ${4:#,0.00}, so the Balance Due or Overpayment was adjusted according to PRINOTRA's records.",
                    domesticReconciler.CaForm592.DomesticPriorPayments + domesticReconciler.CaForm592.DomesticAllocated, "Amount Withheld by Another Entity", "Prior Payments", "Foreign Prior Year Credit", taxYearBalance)));

                // After the messages this path joins the matching case, so BalanceDue runs either
                // way.
                nextState = BalanceDue.Instance();
                ChangeState(domesticReconciler, nextState);
                domesticReconciler.Evaluate();
            }
        }
        #endregion

        /// <summary>
        /// BalanceDue State
        /// </summary>
        #region private class BalanceDue : FacilitatorState
        private class BalanceDue : FacilitatorState
        {
            private static FacilitatorState _State = new BalanceDue();

            public static FacilitatorState Instance()
            {
                return _State;
            }

            public override void Evaluate(DomesticReconciler domesticReconciler)
            {
                FacilitatorState nextState;
                // Computed from the form's own withholding, prior payments and allocated amount:
                // 1,000.00 − 300.00 − 200.00 gives 500.00, while 400.00 − 300.00 − 200.00 gives
                // −100.00, which is stored as 0.00.
                decimal calculatedBalanceDue = domesticReconciler.CaForm592.DomesticTotalWithholding - domesticReconciler.CaForm592.DomesticPriorPayments - domesticReconciler.CaForm592.DomesticAllocated;
                log.Info(String.Format("The calculated BalanceDue is [{0}]", calculatedBalanceDue));

                domesticReconciler.CaForm592.DomesticBalanceDue = calculatedBalanceDue < 0.00M ? 0.00M : calculatedBalanceDue;
                log.Info(String.Format("The CaForm592 BalanceDue is set to [{0}]", domesticReconciler.CaForm592.DomesticBalanceDue));

                nextState = End.Instance();
                ChangeState(domesticReconciler, nextState);
                domesticReconciler.Evaluate();
            }
        }
        #endregion

        /// <summary>
        /// End State
        /// </summary>
        #region private class End : FacilitatorState
        private class End : FacilitatorState
        {
            private static FacilitatorState _State = new End();

            public static FacilitatorState Instance()
            {
                return _State;
            }

            /// <summary>
            /// Does nothing and changes no state, which ends the recursive Evaluate chain.
            /// </summary>
            public override void Evaluate(DomesticReconciler reconciler)
            {
            }
        }
        #endregion
    }
}
