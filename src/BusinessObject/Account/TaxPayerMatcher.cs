/*
 * Matches an account to the NRWS records: the stored account with the same ID number and ID type,
 * read through the provider the account is bound to, or else the account itself.
 */
using System.Collections.Generic;
using Prinotra.Ixmedor.DataSource.Internal;
using Nrws = Prinotra.Ixmedor.DataSource.Internal.Nrws;

namespace Prinotra.Ixmedor.BusinessObject.Account
{
    public class TaxPayerMatcher
    {
        public IAccount Match(IAccount account)
        {
            Nrws.Account nrwsAccount = account as Nrws.Account;
            if (nrwsAccount == null || nrwsAccount.DaoProvider == null || account.IdType == null) return account;

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("idNumber", account.IdNumber);
            parameters.Add("idType", account.IdType.ToString());
            IList<Nrws.Account> stored = nrwsAccount.DaoProvider.Find<Nrws.Account>(
                "from Account a where a.IdNumber = :idNumber and a.IdType = :idType order by a.Key", parameters);
            if (stored.Count == 0) return account;

            stored[0].DaoProvider = nrwsAccount.DaoProvider;
            return stored[0];
        }
    }
}
