namespace ClockMark
{
    /// <summary>
    /// How often an alarm fires. Alarms.SaveAlarms writes the name and LoadAlarms reads it back.
    /// </summary>
    public enum Occurence
    {
        Once,
        Minutely,
        Hourly,
        Daily,
        Weekly,
        Monthly,
        Yearly
    }
}
