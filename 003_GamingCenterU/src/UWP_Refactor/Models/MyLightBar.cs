/*
 * Holds light bar state as strings: power, RL/GL/BL levels with their _DC counterparts, colorful
 * and breathing modes, and AC line status.
 */
using UWP_Refactor.Helpers;

namespace UWP_Refactor.Models
{
    public class MyLightBar
    {
        public string POWER;
        public string RL;
        public string GL;
        public string BL;
        public string RL_DC;
        public string GL_DC;
        public string BL_DC;
        public string COLORFUL;
        public string BREATHINGLIGHT;
        public string ACLINESTATUS;
    }
}
