namespace Analytics
{
    /// <summary>
    /// Status code for the result of event recording.
    /// This status code is used in RecordResultDelegate.
    /// </summary>
    public enum EventRecordStatus
    {
        /// <summary>
        /// Failed is 0, so a default status reads as Failed. Of the limit codes, only
        /// UniqueCountExceeded is still recorded later.
        /// </summary>
        Failed = 0,
        Recorded = 1,
        /// <summary>
        /// event number exceeded. (maximum unique event count : 500)
        /// event will be recorded after delay time.
        /// </summary>
        UniqueCountExceeded = 2,
        /// <summary>
        /// param count exceeded. (maximum param count : 10)
        /// event will NOT be recorded.
        /// </summary>
        ParamsCountExceeded = 3,
        /// <summary>
        /// log count exceeded. (maximum unique event log count : 10000)
        /// event will NOT be recorded.
        /// </summary>
        LogCountExceeded = 4,
        LoggingDelayed = 5
    }
}
