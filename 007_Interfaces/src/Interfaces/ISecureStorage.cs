/*
 * Declares a string key-value store plus migration, delete-all and reset operations.
 */
namespace Interfaces
{
    public interface ISecureStorage
    {
        string GetValue(string key);

        void SetValue(string key, string value);

        void MigrateAccountStore();

        void DeleteAll();

        void Reset();
    }
}
