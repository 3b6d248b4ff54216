/*
 * Holds the settings of one alarm as read-write properties: its name and description, how and when
 * it repeats, and the actions it takes (a sound file, a program, a shutdown). Alarms builds
 * instances with the parameterless constructor, overwrites each property from its XML file, and
 * writes them back property by property.
 */
using System;

namespace ClockMark
{
    public class Alarm
    {
        private string name;
        private string description;
        private Occurence occurence;
        private DateTime occurenceTime;
        private DateTime occurenceDate;
        private ushort occurenceMinutes;
        /// <summary>
        /// Seven per-day flags that Alarms reads and writes at indexes 0 through 6. An array
        /// shorter than seven makes SaveAlarms return false.
        /// </summary>
        private ushort[] occurenceDays;
        private bool playSound;
        private string playSoundFile;
        private bool executeApplication;
        private string executeApplicationFile;
        private bool shutdownPC;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        public Occurence Occurence
        {
            get { return occurence; }
            set { occurence = value; }
        }
        public DateTime OccurenceTime
        {
            get { return occurenceTime; }
            set { occurenceTime = value; }
        }
        public DateTime OccurenceDate
        {
            get { return occurenceDate; }
            set { occurenceDate = value; }
        }
        public ushort OccurenceMinutes
        {
            get { return occurenceMinutes; }
            set { occurenceMinutes = value; }
        }
        public ushort[] OccurenceDays
        {
            get { return occurenceDays; }
            set { occurenceDays = value; }
        }
        public bool PlaySound
        {
            get { return playSound; }
            set { playSound = value; }
        }
        public string PlaySoundFile
        {
            get { return playSoundFile; }
            set { playSoundFile = value; }
        }
        public bool ExecuteApplication
        {
            get { return executeApplication; }
            set { executeApplication = value; }
        }
        public string ExecuteApplicationFile
        {
            get { return executeApplicationFile; }
            set { executeApplicationFile = value; }
        }
        public bool ShutdownPC
        {
            get { return shutdownPC; }
            set { shutdownPC = value; }
        }

        /// <summary>
        /// Defaults are: repeat Daily, time set to the current moment, date set to today at
        /// midnight, 15 minutes, and the first five of the seven day flags on. LoadAlarms depends
        /// on this constructor allocating a seven-element OccurenceDays, because it fills that
        /// array by index instead of assigning a new one.
        /// </summary>
        public Alarm()
        {
            this.Name = "New Alarm";
            this.Description = String.Empty;
            this.Occurence = Occurence.Daily;
            this.OccurenceTime = DateTime.Now;
            this.OccurenceDate = DateTime.Today;
            this.OccurenceMinutes = 15;
            this.OccurenceDays = new ushort[7] { 1, 1, 1, 1, 1, 0, 0 };
            this.PlaySound = false;
            this.PlaySoundFile = String.Empty;
            this.ExecuteApplication = false;
            this.ExecuteApplicationFile = String.Empty;
            this.ShutdownPC = false;
        }

        /// <summary>
        /// Stores each argument as given, with no checks. OccurenceDays keeps the caller's array
        /// rather than a copy, so later changes to that array show in this alarm. A null
        /// PlaySoundFile or ExecuteApplicationFile makes SaveAlarms return false, since it calls
        /// ToString on both.
        /// </summary>
        public Alarm(string Name, string Description,
                     Occurence Occurence, DateTime OccurenceTime, DateTime OccurenceDate,
                     ushort OccurenceMinutes, ushort[] OccurenceDays,
                     bool PlaySound, string PlaySoundFile,
                     bool ExecuteApplication, string ExecuteApplicationFile,
                     bool ShutdownPC)
        {
            this.Name = Name;
            this.Description = Description;
            this.Occurence = Occurence;
            this.OccurenceTime = OccurenceTime;
            this.OccurenceDate = OccurenceDate;
            this.OccurenceMinutes = OccurenceMinutes;
            this.OccurenceDays = OccurenceDays;
            this.PlaySound = PlaySound;
            this.PlaySoundFile = PlaySoundFile;
            this.ExecuteApplication = ExecuteApplication;
            this.ExecuteApplicationFile = ExecuteApplicationFile;
            this.ShutdownPC = ShutdownPC;
        }
    }
}
