namespace UWP_Refactor.Models
{
    /// <summary>
    /// Every field is a string, so callers must parse each value themselves.
    /// </summary>
    public class MyFan
    {
        public string Mode;//風扇模式狀態
        public string OfficeMode;//Office模式狀態
        public string BasicFanLevel;//基本-風扇段位狀態
        public string FanLeveTem1;//風扇段位1最高度數
        public string FanLeveTem2;//風扇段位2最高度數
        public string FanLeveTem3;//風扇段位3最高度數
        public string FanLeveTem4;//風扇段位4最高度數
        public string FanLeveTem5;//風扇段位5最高度數
        public string FanEnhanced;//更省電的待機音量
        public string FanModeAutoSave;//關閉AC時自動設定至省電模式
        public string PowerMode;//電源模式狀態
        public string PowerSettingMode;//進階-風扇段位狀態
        /// <summary>
        /// The level fields here are decimal text.
        /// </summary>
        public string FanTurboModeLevel;//渦輪模式-風扇段位狀態 In Dec
        public string AdvanceFanLevel;//風扇段位狀態-CPU、GPU In Dec
        //當前段位PWM狀態 In Hex
        public string AdvL1_T1_PWM;//自訂-風扇級別1選項
        public string AdvL1_T2_PWM;
        public string AdvL1_T3_PWM;
        public string AdvL1_T4_PWM;
        public string AdvL1_T5_PWM;

        public string AdvL2_T1_PWM;
        public string AdvL2_T2_PWM;
        public string AdvL2_T3_PWM;
        public string AdvL2_T4_PWM;
        public string AdvL2_T5_PWM;

        public string AdvL3_T1_PWM;
        public string AdvL3_T2_PWM;
        public string AdvL3_T3_PWM;
        public string AdvL3_T4_PWM;
        public string AdvL3_T5_PWM;
        public string Default_Max_PWM;//風扇段位的預設值PWM-MAX  In Hex
        public string Default_Min_PWM;//風扇段位的預設值PWM-MIn  In Hex
    }
}
