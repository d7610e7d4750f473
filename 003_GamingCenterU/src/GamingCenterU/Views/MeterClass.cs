namespace GamingCenterU.Views
{
    /// <summary>
    /// One meter of the system page: its reading and its temperature, as the service sends them.
    /// </summary>
    struct MeterClass
    {
        public string MeterValue { get; set; }
        public string Tempature { get; set; }
    }
}
