/*
 * Reaches the NRWS database through NHibernate over PostgreSQL (Npgsql). The mappings are the
 * hbm.xml files embedded in this assembly. The connection string is the NRWS_CONNECTION_STRING
 * environment setting, or else the local database that scripts/nrws-db.sh creates. One session
 * factory serves every provider of a connection string; each query runs in its own session.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Cfg;

namespace Prinotra.Ixmedor.Data.Providers.NHibernate
{
    public class NHibernateDaoProvider : IDaoProvider
    {
        public const string CONNECTION_STRING_SETTING = "NRWS_CONNECTION_STRING";
        public const string DEFAULT_CONNECTION_STRING = "Host=localhost;Database=nrws;Username=nrws;Password=nrws";

        private static readonly Dictionary<string, ISessionFactory> _SessionFactories = new Dictionary<string, ISessionFactory>();

        private readonly ISessionFactory _SessionFactory;

        public NHibernateDaoProvider()
        {
            string connectionString = System.Environment.GetEnvironmentVariable(CONNECTION_STRING_SETTING);
            if (String.IsNullOrEmpty(connectionString)) connectionString = DEFAULT_CONNECTION_STRING;

            lock (_SessionFactories)
            {
                if (!_SessionFactories.TryGetValue(connectionString, out _SessionFactory))
                {
                    Configuration configuration = new Configuration();
                    configuration.SetProperty(global::NHibernate.Cfg.Environment.ConnectionDriver, "NHibernate.Driver.NpgsqlDriver");
                    configuration.SetProperty(global::NHibernate.Cfg.Environment.Dialect, "NHibernate.Dialect.PostgreSQL83Dialect");
                    configuration.SetProperty(global::NHibernate.Cfg.Environment.ConnectionString, connectionString);
                    configuration.SetProperty(global::NHibernate.Cfg.Environment.Hbm2ddlKeyWords, "none");
                    configuration.AddAssembly(typeof(NHibernateDaoProvider).Assembly);
                    _SessionFactory = configuration.BuildSessionFactory();
                    _SessionFactories.Add(connectionString, _SessionFactory);
                }
            }
        }

        public IList<T> Find<T>(string query, IDictionary<string, object> parameters)
        {
            using (ISession session = _SessionFactory.OpenSession())
            {
                IQuery hql = session.CreateQuery(query);
                foreach (KeyValuePair<string, object> parameter in parameters)
                {
                    hql.SetParameter(parameter.Key, parameter.Value);
                }
                return hql.List<T>();
            }
        }
    }
}
