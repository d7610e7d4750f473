namespace GamingCenterU.Helpers
{
    /// <summary>
    /// Key styles for MEZoneLayout.SetInitlizationKeyBoard, named by the key they draw; the
    /// numbers are the ones MEZone_2nd_102 passes for the same keys, except LogoRailing, which
    /// has no counterpart there.
    /// </summary>
    static class EffectMode
    {
        public const int SwitchChange = 2;
        public const int Platform = 3;
        public const int LogoRailing = 8;
        public const int Railing = 10;
        public const int fnRow = 11;
    }
}
