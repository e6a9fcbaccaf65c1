// Stand-in for the Xamarin.Auth package (not served here): only the members the app calls.
// AccountStore.Create() is the device's old account store, kept in memory: it holds what was
// saved to it while the app runs (SecureStorageAccountStore is the app's own class, not this package's).
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Auth
{
    public class Account
    {
        public Account() : this("") { }
        public Account(string username) { Username = username; }

        public string Username { get; set; }
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();
    }

    public abstract class AccountStore
    {
        static readonly AccountStore deviceStore = new MemoryAccountStore();

        public static AccountStore Create() => deviceStore;

        public abstract IEnumerable<Account> FindAccountsForService(string serviceId);
        public abstract void Save(Account account, string serviceId);
        public abstract void Delete(Account account, string serviceId);

        class MemoryAccountStore : AccountStore
        {
            readonly Dictionary<string, List<Account>> accounts = new Dictionary<string, List<Account>>();

            public override IEnumerable<Account> FindAccountsForService(string serviceId)
            {
                lock (accounts)
                    return accounts.TryGetValue(serviceId, out var list) ? list.ToList() : new List<Account>();
            }

            public override void Save(Account account, string serviceId)
            {
                lock (accounts)
                {
                    if (!accounts.TryGetValue(serviceId, out var list))
                        accounts[serviceId] = list = new List<Account>();
                    list.RemoveAll(a => a.Username == account.Username);
                    list.Add(account);
                }
            }

            public override void Delete(Account account, string serviceId)
            {
                lock (accounts)
                    if (accounts.TryGetValue(serviceId, out var list))
                        list.RemoveAll(a => a.Username == account.Username);
            }
        }
    }
}
