/*
 * Reads single values from the Settings table by key through the shared ZPLDataContext, and falls
 * back to a default that the caller supplies.
 */
namespace DorvoZo.Foundation.Data
{
    public class SettingService
    {
        private readonly ZPLDataContext _dataContext;

        public SettingService(ZPLDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        /// <summary>
        /// The stored value of the setting, else defaultValue.
        /// </summary>
        public string GetSetting(string key, string defaultValue)
        {
            using (var command = _dataContext.CreateCommand("SELECT Value FROM Settings WHERE Key = $key", ("$key", key)))
            {
                // ExecuteScalar gives null when no row matches and DBNull when Value is NULL;
                // neither is a string, so both cases return defaultValue.
                return command.ExecuteScalar() is string value ? value : defaultValue;
            }
        }
    }
}
