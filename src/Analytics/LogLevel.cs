namespace Analytics
{
    /// <summary>
    /// Log level for updating impact of player's activity heat map and cohort system, using KPI dashboard.
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// The none log option affects to the KPI dashboard and the activity heat map feature is excluded from the update.
        /// </summary>
        None = 0,
        /// <summary>
        /// The critical option affects to the KPI dashboard and the activity heat map features update.
        /// </summary>
        CriticalOnly,
        /// <summary>
        /// The debug log option affects to the KPI dashboard and the activity heat map features update.
        /// </summary>
        Debug,
        /// <summary>
        /// The all log option does not affect to the KPI dashboard but affects to the activity heat map features update.
        /// </summary>
        All,
    }
}
