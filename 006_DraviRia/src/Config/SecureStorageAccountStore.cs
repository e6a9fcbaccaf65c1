using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Auth;

namespace Config
{
    /// <summary>
    /// Account store kept in the device's secure storage: the accounts of one service are saved
    /// together, as JSON, under one secure storage key. Accounts are told apart by Username, so
    /// saving an account replaces the stored one with the same Username.
    /// </summary>
    public class SecureStorageAccountStore : AccountStore
    {
        const string KeyPrefix = "accounts.";

        /// <summary>
        /// Stored form of an account; Account itself has no setter for Properties.
        /// </summary>
        class StoredAccount
        {
            public string Username { get; set; }
            public Dictionary<string, string> Properties { get; set; }
        }

        public static async Task<List<Account>> FindAccountsForServiceAsync(string serviceId)
        {
            string json = await Xamarin.Essentials.SecureStorage.GetAsync(KeyPrefix + serviceId);
            var accounts = new List<Account>();
            if (string.IsNullOrEmpty(json))
                return accounts;
            foreach (var stored in JsonConvert.DeserializeObject<List<StoredAccount>>(json) ?? new List<StoredAccount>())
            {
                var account = new Account(stored.Username ?? "");
                if (stored.Properties != null)
                {
                    foreach (var property in stored.Properties)
                        account.Properties[property.Key] = property.Value;
                }
                accounts.Add(account);
            }
            return accounts;
        }

        public static async Task SaveAsync(Account account, string serviceId)
        {
            var accounts = await FindAccountsForServiceAsync(serviceId);
            accounts.RemoveAll(a => a.Username == account.Username);
            accounts.Add(account);
            await WriteAsync(accounts, serviceId);
        }

        public static async Task DeleteAsync(Account account, string serviceId)
        {
            var accounts = await FindAccountsForServiceAsync(serviceId);
            accounts.RemoveAll(a => a.Username == account.Username);
            await WriteAsync(accounts, serviceId);
        }

        /// <summary>
        /// Copies accounts kept elsewhere (the older account store) into the secure store under the
        /// same service name.
        /// </summary>
        public static async Task MigrateAllAccountsAsync(string serviceId, IEnumerable<Account> accounts)
        {
            foreach (var account in accounts.ToList())
                await SaveAsync(account, serviceId);
        }

        static Task WriteAsync(List<Account> accounts, string serviceId)
        {
            var stored = accounts.Select(a => new StoredAccount { Username = a.Username, Properties = new Dictionary<string, string>(a.Properties) }).ToList();
            return Xamarin.Essentials.SecureStorage.SetAsync(KeyPrefix + serviceId, JsonConvert.SerializeObject(stored));
        }

        public override IEnumerable<Account> FindAccountsForService(string serviceId)
        {
            return FindAccountsForServiceAsync(serviceId).Result;
        }

        public override void Save(Account account, string serviceId)
        {
            SaveAsync(account, serviceId).Wait();
        }

        public override void Delete(Account account, string serviceId)
        {
            DeleteAsync(account, serviceId).Wait();
        }
    }
}
