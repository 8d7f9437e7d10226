namespace Scanner
{
    /// <summary>
    /// Scan states as Scanner.getStatus() returns them (the STATUS_SCAN_* codes).
    /// </summary>
    public enum Status : byte
    {
        Waiting = 0,
        Measurement = 1,
        Cancelled = 2,
        MasterError = 99
    }
}
