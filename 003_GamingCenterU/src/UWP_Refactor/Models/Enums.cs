namespace UWP_Refactor.Models
{
    // Member names travel as text (ToString) to the service. EnumHelper.ToList sorts by value, and
    // its callers take fixed positions: see RGBKB_Type and SettingAciton.

    public enum RGBKB_Effect
    {
        Single,
        Breathing,
        Wave,
        Reactive,
        Rainbow,
        Ripple,
        Raindrop,
        Neon,
        Marquee,
        Stack,
        Impact,
        Spark,
        Aurora,
        Music,
        Gaming,
        Alphabet,
        Flash,
        Mix,
    }

    /// <summary>
    /// The first four values are the first-type keyboards (FourZone among them); every later one is
    /// a second-type keyboard (LightViewModel takes ToList().Skip(4)).
    /// </summary>
    public enum RGBKB_Type
    {
        SingleColor,
        FourZone,
        ThreeZone,
        PerKey,
        MEZone_2nd_101,
        MEZone_2nd_102,
        MEZone_2p1nd_85,
        MEZone_2p1nd_86,
        MEZone_2p1nd_87,
        MEZone_2p1nd_88,
    }

    public enum RGBKB_Direction
    {
        None,
        RightLeft,
        LeftRight,
        DownUp,
        UpDown,
        OnKeyPressed,
        Sync,
    }

    public enum RGBKB_Mode
    {
        Lighting,
        Welcome,
        Night,
    }

    public enum RGBKB_NV_SAVE
    {
        NOT_SAVE,
    }

    public enum RGBKB_PowerStatus
    {
        On,
    }

    public enum RGBKeyboardEnums
    {
        KeyboardSwitch,
    }

    public enum RGBKeyboardAction
    {
        GETSTATUS,
    }

    public enum LightBarAction
    {
        GETSTATUS,
        POWER_ON,
        POWER_OFF,
        DEFAULT,
    }

    public enum SupportAction
    {
        GETSUPPORT,
        GETSETUPINFO,
    }

    public enum FanMode
    {
        GETSTATUS,
        FAN_OFFICE_MODE_BASIC,
        FAN_OFFICE_MODE_ADVANCED,
        FAN_POWER_SETTING_MODE_STD,
        FAN_POWER_SETTING_MODE_ECO,
        FAN_BOOST_ON,
        FAN_BOOST_OFF,
    }

    /// <summary>
    /// Values 3 to 7 (ToList().Skip(3).Take(5)) are the five display modes in the order of the
    /// display-mode radio buttons: STANDARD, GAMING, VIDEO, READ, CUSTOMIZED.
    /// </summary>
    public enum SettingAciton
    {
        GETSTATUS,
        WINKEY_LOCK,
        WINKEY_UNLOCK,
        DISPLAY_STANDARD_MODE,
        DISPLAY_GAMING_MODE,
        DISPLAY_VIDEO_MODE,
        DISPLAY_READ_MODE,
        DISPLAY_CUSTOMIZED_MODE,
        DISPLAY_FEATURE_STATUS_ON,
        DISPLAY_FEATURE_STATUS_OFF,
        DISPLAY_POWER_OFF,
        SINGLE_COLOR_KBBL_STATUS_ON,
        SINGLE_COLOR_KBBL_STATUS_OFF,
        LIGHT_BAR_TRIGGER,
        OSD_HIDDEN_ON,
        OSD_HIDDEN_OFF,
        NV_CTRL_PANEL_AUTOSELECT,
        NV_CTRL_PANEL_HIGHPERFORMANCE,
        USB_CHARGER_ON,
        USB_CHARGER_OFF,
    }

    // Imported with "using static" only.
    public enum ControlBaseType { }
    public enum MQTTMassageType { }
    public enum UserIPAdressData { }
}
