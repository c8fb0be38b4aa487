namespace WPFCommonFiles
{
    using System;
    using System.Configuration;

    /// <summary>
    /// Features that a deployment can switch off in the application's configuration file
    /// (appSettings key "QuizzingEnabled" set to "false").
    /// </summary>
    public static class DeploymentSwitches
    {
        public static bool IsQuizzingEnabled()
        {
            var value = ConfigurationManager.AppSettings["QuizzingEnabled"];
            return !string.Equals(value?.Trim(), bool.FalseString, StringComparison.OrdinalIgnoreCase);
        }
    }
}
