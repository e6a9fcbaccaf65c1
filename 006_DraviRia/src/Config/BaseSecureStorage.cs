/*
 * Stores string key/value pairs in the platform secure store through Xamarin.Auth, as properties
 * of the first account saved under an application name read from the IConfiguration dependency
 * service. Each method fills applicationName lazily on first use and looks the account up again on
 * every call. Writes go through a static semaphore so that read-modify-write cycles do not
 * interleave. Blocking wrappers expose the async lookup and the migration from the older
 * AccountStore.
 */
using Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Auth;

namespace Config
{
    public class BaseSecureStorage : ISecureStorage
    {
        private string applicationName;
        /// <summary>
        /// Static, so one gate covers every instance. Without it, two concurrent SetValue calls
        /// could both read the account before either saves, and the later save would drop the
        /// other's key.
        /// </summary>
        private static readonly SemaphoreSlim setValueLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Returns null when no account exists yet, an empty string when the key is absent or its
        /// value is empty, and otherwise the stored value. This lets callers tell "nothing ever
        /// stored" apart from "key missing".
        /// </summary>
        public async Task<string> GetValueAsync(string key)
        {
            if (applicationName == null)
            {
                IConfiguration iconfig = Xamarin.Forms.DependencyService.Get<IConfiguration>();
                applicationName = iconfig.ApplicationName;
            }
            Account account = (await SecureStorageAccountStore.FindAccountsForServiceAsync(applicationName)).FirstOrDefault();
            if (account != null)
            {
                if (account.Properties.ContainsKey(key))
                    return string.IsNullOrEmpty(account.Properties[key])?string.Empty:account.Properties[key];
                else
                    return string.Empty;
            }
            return null;
        }
        /// <summary>
        /// Declared async void, so the caller resumes at the first await and cannot await
        /// completion or catch exceptions. A GetValue issued right afterwards may still see the old
        /// value.
        /// </summary>
        public async void SetValue(string key, string value)
        {
            if (applicationName == null)
            {
                IConfiguration iconfig = Xamarin.Forms.DependencyService.Get<IConfiguration>();
                applicationName = iconfig.ApplicationName;
            }
            await setValueLock.WaitAsync();
            try
            {
            Account account = (await SecureStorageAccountStore.FindAccountsForServiceAsync(applicationName)).FirstOrDefault();
            if (account == null)
                account = new Account();
            if (account.Properties.ContainsKey(key))
                account.Properties[key] = value == null ? "" : value;
            else
                account.Properties.Add(key, value == null ? "" : value);
            await SecureStorageAccountStore.SaveAsync(account, applicationName);
            }
            finally
            {
                setValueLock.Release();
            }
        }
        public async void DeleteAll()
        {
            if (applicationName == null)
            {
                IConfiguration iconfig = Xamarin.Forms.DependencyService.Get<IConfiguration>();
                applicationName = iconfig.ApplicationName;
            }
            Account account = (await SecureStorageAccountStore.FindAccountsForServiceAsync(applicationName)).FirstOrDefault();
            if (account != null)
                await SecureStorageAccountStore.DeleteAsync(account, applicationName);
        }

        /// <summary>
        /// Walks the keys of the first lookup and sets every key beginning with "User" (in any
        /// letter case) to null on the account from a second lookup. For example, UserId and userid
        /// are both matched, while other keys are left as they are.
        /// </summary>
        public async void Reset()
        {
            if (applicationName == null)
            {
                IConfiguration iconfig = Xamarin.Forms.DependencyService.Get<IConfiguration>();
                applicationName = iconfig.ApplicationName;
            }


            var accountBefore = await SecureStorageAccountStore.FindAccountsForServiceAsync(applicationName);
            Account account = accountBefore.FirstOrDefault();


            if (account != null)
            {
                Account accountNew = (await SecureStorageAccountStore.FindAccountsForServiceAsync(applicationName)).FirstOrDefault();
                foreach (var item in account.Properties)
                {
                    string key = item.Key.ToString();
                    if (key.StartsWith("User", StringComparison.OrdinalIgnoreCase))
                    {
                        accountNew.Properties[key] = null;
                    }
                }
                account = accountNew;
            }
        }

        /// <summary>
        /// Blocks the calling thread until GetValueAsync finishes. Failures surface wrapped in
        /// AggregateException from Task.Wait.
        /// </summary>
        public string GetValue(string key)
        {
            Task<string> task = GetValueAsync(key);
            task.Wait();
            return task.Result;
        }



        /// <summary>
        /// Copies every account the legacy AccountStore holds for the application into the secure
        /// store, but only when at least one exists. Returns true whenever it does not throw.
        /// </summary>
        public async Task<bool> MigrateAccountStoreAsync()
        {
            IConfiguration iconfig = Xamarin.Forms.DependencyService.Get<IConfiguration>();
            IEnumerable<Account> account = AccountStore.Create().FindAccountsForService(iconfig.ApplicationName);
            if (account.Count() > 0)
                await SecureStorageAccountStore.MigrateAllAccountsAsync(iconfig.ApplicationName, account);
            return true;
        }

        public void MigrateAccountStore()
        {
            MigrateAccountStoreAsync().Wait();
        }
    }
}
