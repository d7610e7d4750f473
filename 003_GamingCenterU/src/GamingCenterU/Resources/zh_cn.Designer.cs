namespace GamingCenterU.Resources {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class zh_cn {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal zh_cn() {
        }
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GamingCenterU.Resources.zh-cn", typeof(zh_cn).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   重写当前线程的 CurrentUICulture 属性，对
        ///   使用此强类型资源类的所有资源查找执行重写。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string strabnormal {
            get {
                return ResourceManager.GetString("strabnormal", resourceCulture);
            }
        }
        
        public static string strabnormalBatCharge {
            get {
                return ResourceManager.GetString("strabnormalBatCharge", resourceCulture);
            }
        }
        
        public static string strabnormalBatYear {
            get {
                return ResourceManager.GetString("strabnormalBatYear", resourceCulture);
            }
        }
        
        public static string strabnormalCPUFan {
            get {
                return ResourceManager.GetString("strabnormalCPUFan", resourceCulture);
            }
        }
        
        public static string strabnormalCPUTemp {
            get {
                return ResourceManager.GetString("strabnormalCPUTemp", resourceCulture);
            }
        }
        
        public static string strabnormalGPUTemp {
            get {
                return ResourceManager.GetString("strabnormalGPUTemp", resourceCulture);
            }
        }
        
        public static string strabnormalSysNoBat {
            get {
                return ResourceManager.GetString("strabnormalSysNoBat", resourceCulture);
            }
        }
        
        public static string strAbout {
            get {
                return ResourceManager.GetString("strAbout", resourceCulture);
            }
        }
        
        public static string strAdvancedSettings {
            get {
                return ResourceManager.GetString("strAdvancedSettings", resourceCulture);
            }
        }
        
        public static string strAdvanceEco {
            get {
                return ResourceManager.GetString("strAdvanceEco", resourceCulture);
            }
        }
        
        public static string strAdvanceStd {
            get {
                return ResourceManager.GetString("strAdvanceStd", resourceCulture);
            }
        }
        
        public static string strAlphabet {
            get {
                return ResourceManager.GetString("strAlphabet", resourceCulture);
            }
        }
        
        public static string strApplyClose {
            get {
                return ResourceManager.GetString("strApplyClose", resourceCulture);
            }
        }
        
        public static string strApplyColor {
            get {
                return ResourceManager.GetString("strApplyColor", resourceCulture);
            }
        }
        
        public static string strAurora {
            get {
                return ResourceManager.GetString("strAurora", resourceCulture);
            }
        }
        
        public static string strAuto {
            get {
                return ResourceManager.GetString("strAuto", resourceCulture);
            }
        }
        
        public static string strB2T {
            get {
                return ResourceManager.GetString("strB2T", resourceCulture);
            }
        }
        
        public static string strBalanced {
            get {
                return ResourceManager.GetString("strBalanced", resourceCulture);
            }
        }
        
        public static string strBasicSetting {
            get {
                return ResourceManager.GetString("strBasicSetting", resourceCulture);
            }
        }
        
        public static string strBatAlert {
            get {
                return ResourceManager.GetString("strBatAlert", resourceCulture);
            }
        }
        
        public static string strBattery {
            get {
                return ResourceManager.GetString("strBattery", resourceCulture);
            }
        }
        
        public static string strBlue {
            get {
                return ResourceManager.GetString("strBlue", resourceCulture);
            }
        }
        
        public static string strBreathing {
            get {
                return ResourceManager.GetString("strBreathing", resourceCulture);
            }
        }
        
        public static string strBreathingLightEffect {
            get {
                return ResourceManager.GetString("strBreathingLightEffect", resourceCulture);
            }
        }
        
        public static string strBright {
            get {
                return ResourceManager.GetString("strBright", resourceCulture);
            }
        }
        
        public static string strCancelSelected {
            get {
                return ResourceManager.GetString("strCancelSelected", resourceCulture);
            }
        }
        
        public static string strCharge {
            get {
                return ResourceManager.GetString("strCharge", resourceCulture);
            }
        }
        
        public static string strClear {
            get {
                return ResourceManager.GetString("strClear", resourceCulture);
            }
        }
        
        public static string strClose {
            get {
                return ResourceManager.GetString("strClose", resourceCulture);
            }
        }
        
        public static string strCloseTimerDiscription {
            get {
                return ResourceManager.GetString("strCloseTimerDiscription", resourceCulture);
            }
        }
        
        public static string strColdMode {
            get {
                return ResourceManager.GetString("strColdMode", resourceCulture);
            }
        }
        
        public static string strColdModeInfo {
            get {
                return ResourceManager.GetString("strColdModeInfo", resourceCulture);
            }
        }
        
        public static string strColorPick {
            get {
                return ResourceManager.GetString("strColorPick", resourceCulture);
            }
        }
        
        public static string strColorSetting {
            get {
                return ResourceManager.GetString("strColorSetting", resourceCulture);
            }
        }
        
        public static string strColorTemp {
            get {
                return ResourceManager.GetString("strColorTemp", resourceCulture);
            }
        }
        
        public static string strComputerInfo {
            get {
                return ResourceManager.GetString("strComputerInfo", resourceCulture);
            }
        }
        
        public static string strComputerMonitor {
            get {
                return ResourceManager.GetString("strComputerMonitor", resourceCulture);
            }
        }
        
        public static string strComputerStatus {
            get {
                return ResourceManager.GetString("strComputerStatus", resourceCulture);
            }
        }
        
        public static string strConfirm {
            get {
                return ResourceManager.GetString("strConfirm", resourceCulture);
            }
        }
        
        public static string strContrast {
            get {
                return ResourceManager.GetString("strContrast", resourceCulture);
            }
        }
        
        public static string strCPU {
            get {
                return ResourceManager.GetString("strCPU", resourceCulture);
            }
        }
        
        public static string strCPUAlert {
            get {
                return ResourceManager.GetString("strCPUAlert", resourceCulture);
            }
        }
        
        public static string strCustom {
            get {
                return ResourceManager.GetString("strCustom", resourceCulture);
            }
        }
        
        public static string strCustomize {
            get {
                return ResourceManager.GetString("strCustomize", resourceCulture);
            }
        }
        
        public static string strCustomize_PF_Platform {
            get {
                return ResourceManager.GetString("strCustomize_PF_Platform", resourceCulture);
            }
        }
        
        public static string strCustomizeInfo {
            get {
                return ResourceManager.GetString("strCustomizeInfo", resourceCulture);
            }
        }
        
        public static string strCustomMode {
            get {
                return ResourceManager.GetString("strCustomMode", resourceCulture);
            }
        }
        
        public static string strDefault {
            get {
                return ResourceManager.GetString("strDefault", resourceCulture);
            }
        }
        
        public static string strDetailTitle {
            get {
                return ResourceManager.GetString("strDetailTitle", resourceCulture);
            }
        }
        
        public static string strDGPU {
            get {
                return ResourceManager.GetString("strDGPU", resourceCulture);
            }
        }
        
        public static string strDGPUInfo {
            get {
                return ResourceManager.GetString("strDGPUInfo", resourceCulture);
            }
        }
        
        public static string strDirection {
            get {
                return ResourceManager.GetString("strDirection", resourceCulture);
            }
        }
        
        public static string strDiskDay {
            get {
                return ResourceManager.GetString("strDiskDay", resourceCulture);
            }
        }
        
        public static string strDiskDetail {
            get {
                return ResourceManager.GetString("strDiskDetail", resourceCulture);
            }
        }
        
        public static string strDiskHour {
            get {
                return ResourceManager.GetString("strDiskHour", resourceCulture);
            }
        }
        
        public static string strDiskInfo {
            get {
                return ResourceManager.GetString("strDiskInfo", resourceCulture);
            }
        }
        
        public static string strDiskTimes {
            get {
                return ResourceManager.GetString("strDiskTimes", resourceCulture);
            }
        }
        
        public static string strDisplay {
            get {
                return ResourceManager.GetString("strDisplay", resourceCulture);
            }
        }
        
        public static string strDisplayBlue {
            get {
                return ResourceManager.GetString("strDisplayBlue", resourceCulture);
            }
        }
        
        public static string strDisplayGreen {
            get {
                return ResourceManager.GetString("strDisplayGreen", resourceCulture);
            }
        }
        
        public static string strDisplayPerf {
            get {
                return ResourceManager.GetString("strDisplayPerf", resourceCulture);
            }
        }
        
        public static string strDisplayPerfInfo {
            get {
                return ResourceManager.GetString("strDisplayPerfInfo", resourceCulture);
            }
        }
        
        public static string strDisplayPower {
            get {
                return ResourceManager.GetString("strDisplayPower", resourceCulture);
            }
        }
        
        public static string strDisplayPowerInfo {
            get {
                return ResourceManager.GetString("strDisplayPowerInfo", resourceCulture);
            }
        }
        
        public static string strDisplayRed {
            get {
                return ResourceManager.GetString("strDisplayRed", resourceCulture);
            }
        }
        
        public static string strDisplaySave {
            get {
                return ResourceManager.GetString("strDisplaySave", resourceCulture);
            }
        }
        
        public static string strDownload {
            get {
                return ResourceManager.GetString("strDownload", resourceCulture);
            }
        }
        
        public static string strEffect {
            get {
                return ResourceManager.GetString("strEffect", resourceCulture);
            }
        }
        
        public static string strEffectSetting {
            get {
                return ResourceManager.GetString("strEffectSetting", resourceCulture);
            }
        }
        
        public static string strFanAlert {
            get {
                return ResourceManager.GetString("strFanAlert", resourceCulture);
            }
        }
        
        public static string strFanAlert1 {
            get {
                return ResourceManager.GetString("strFanAlert1", resourceCulture);
            }
        }
        
        public static string strFanEnhanced {
            get {
                return ResourceManager.GetString("strFanEnhanced", resourceCulture);
            }
        }
        
        public static string strFanErrorMessage {
            get {
                return ResourceManager.GetString("strFanErrorMessage", resourceCulture);
            }
        }
        
        public static string strFanErrorMessage1 {
            get {
                return ResourceManager.GetString("strFanErrorMessage1", resourceCulture);
            }
        }
        
        public static string strFanManagement {
            get {
                return ResourceManager.GetString("strFanManagement", resourceCulture);
            }
        }
        
        public static string strFanSave {
            get {
                return ResourceManager.GetString("strFanSave", resourceCulture);
            }
        }
        
        public static string strFanSetting {
            get {
                return ResourceManager.GetString("strFanSetting", resourceCulture);
            }
        }
        
        public static string strFanSpeed {
            get {
                return ResourceManager.GetString("strFanSpeed", resourceCulture);
            }
        }
        
        public static string strFastSwitch {
            get {
                return ResourceManager.GetString("strFastSwitch", resourceCulture);
            }
        }
        
        public static string strFlash {
            get {
                return ResourceManager.GetString("strFlash", resourceCulture);
            }
        }
        
        public static string strFourSingleColor {
            get {
                return ResourceManager.GetString("strFourSingleColor", resourceCulture);
            }
        }
        
        public static string strFrameBufferSize {
            get {
                return ResourceManager.GetString("strFrameBufferSize", resourceCulture);
            }
        }
        
        public static string strFullyCharge {
            get {
                return ResourceManager.GetString("strFullyCharge", resourceCulture);
            }
        }
        
        public static string strGame {
            get {
                return ResourceManager.GetString("strGame", resourceCulture);
            }
        }
        
        public static string strGame_PF_Platform {
            get {
                return ResourceManager.GetString("strGame_PF_Platform", resourceCulture);
            }
        }
        
        public static string strGameMode {
            get {
                return ResourceManager.GetString("strGameMode", resourceCulture);
            }
        }
        
        public static string strGameModeInfo {
            get {
                return ResourceManager.GetString("strGameModeInfo", resourceCulture);
            }
        }
        
        public static string strGaming {
            get {
                return ResourceManager.GetString("strGaming", resourceCulture);
            }
        }
        
        public static string strGaming_PF_Platform {
            get {
                return ResourceManager.GetString("strGaming_PF_Platform", resourceCulture);
            }
        }
        
        public static string strGamingMode {
            get {
                return ResourceManager.GetString("strGamingMode", resourceCulture);
            }
        }
        
        public static string strGamingMode_PF_Platform {
            get {
                return ResourceManager.GetString("strGamingMode_PF_Platform", resourceCulture);
            }
        }
        
        public static string strGPU {
            get {
                return ResourceManager.GetString("strGPU", resourceCulture);
            }
        }
        
        public static string strGPUAlert {
            get {
                return ResourceManager.GetString("strGPUAlert", resourceCulture);
            }
        }
        
        public static string strGPUFreq {
            get {
                return ResourceManager.GetString("strGPUFreq", resourceCulture);
            }
        }
        
        public static string strGPUInfo {
            get {
                return ResourceManager.GetString("strGPUInfo", resourceCulture);
            }
        }
        
        public static string strGPUMemFreq {
            get {
                return ResourceManager.GetString("strGPUMemFreq", resourceCulture);
            }
        }
        
        public static string strGPUPerformanceState {
            get {
                return ResourceManager.GetString("strGPUPerformanceState", resourceCulture);
            }
        }
        
        public static string strGPUStatus {
            get {
                return ResourceManager.GetString("strGPUStatus", resourceCulture);
            }
        }
        
        public static string strGreen {
            get {
                return ResourceManager.GetString("strGreen", resourceCulture);
            }
        }
        
        public static string strIxridexColdMode {
            get {
                return ResourceManager.GetString("strIxridexColdMode", resourceCulture);
            }
        }
        
        public static string strIxridexWelcomeMode {
            get {
                return ResourceManager.GetString("strIxridexWelcomeMode", resourceCulture);
            }
        }
        
        public static string strHardDisk {
            get {
                return ResourceManager.GetString("strHardDisk", resourceCulture);
            }
        }
        
        public static string strHDDInterface {
            get {
                return ResourceManager.GetString("strHDDInterface", resourceCulture);
            }
        }
        
        public static string strHDDPowerCount {
            get {
                return ResourceManager.GetString("strHDDPowerCount", resourceCulture);
            }
        }
        
        public static string strHDDPowerHour {
            get {
                return ResourceManager.GetString("strHDDPowerHour", resourceCulture);
            }
        }
        
        public static string strHDDTemp {
            get {
                return ResourceManager.GetString("strHDDTemp", resourceCulture);
            }
        }
        
        public static string strHeatDissipationFast {
            get {
                return ResourceManager.GetString("strHeatDissipationFast", resourceCulture);
            }
        }
        
        public static string strHeatDissipationMiddle {
            get {
                return ResourceManager.GetString("strHeatDissipationMiddle", resourceCulture);
            }
        }
        
        public static string strHeatDissipationSlow {
            get {
                return ResourceManager.GetString("strHeatDissipationSlow", resourceCulture);
            }
        }
        
        public static string strHiPerformance {
            get {
                return ResourceManager.GetString("strHiPerformance", resourceCulture);
            }
        }
        
        public static string strImpact {
            get {
                return ResourceManager.GetString("strImpact", resourceCulture);
            }
        }
        
        public static string strInterfaceVersionString {
            get {
                return ResourceManager.GetString("strInterfaceVersionString", resourceCulture);
            }
        }
        
        public static string strInternet {
            get {
                return ResourceManager.GetString("strInternet", resourceCulture);
            }
        }
        
        public static string strKBBL {
            get {
                return ResourceManager.GetString("strKBBL", resourceCulture);
            }
        }
        
        public static string strKBLight {
            get {
                return ResourceManager.GetString("strKBLight", resourceCulture);
            }
        }
        
        public static string strKBLight_PF_Platform {
            get {
                return ResourceManager.GetString("strKBLight_PF_Platform", resourceCulture);
            }
        }
        
        public static string strKBLightInfo {
            get {
                return ResourceManager.GetString("strKBLightInfo", resourceCulture);
            }
        }
        
        public static string strKBLightInfo_PF_Platform {
            get {
                return ResourceManager.GetString("strKBLightInfo_PF_Platform", resourceCulture);
            }
        }
        
        public static string strKBTips {
            get {
                return ResourceManager.GetString("strKBTips", resourceCulture);
            }
        }
        
        public static string strkeyboardBrightness {
            get {
                return ResourceManager.GetString("strkeyboardBrightness", resourceCulture);
            }
        }
        
        public static string strKeyboardGamingMode {
            get {
                return ResourceManager.GetString("strKeyboardGamingMode", resourceCulture);
            }
        }
        
        public static string strkeyboardSpeed {
            get {
                return ResourceManager.GetString("strkeyboardSpeed", resourceCulture);
            }
        }
        
        public static string strL2R {
            get {
                return ResourceManager.GetString("strL2R", resourceCulture);
            }
        }
        
        public static string strLang {
            get {
                return ResourceManager.GetString("strLang", resourceCulture);
            }
        }
        
        public static string strLang_de_de {
            get {
                return ResourceManager.GetString("strLang_de_de", resourceCulture);
            }
        }
        
        public static string strLang_en_us {
            get {
                return ResourceManager.GetString("strLang_en_us", resourceCulture);
            }
        }
        
        public static string strLang_hu_hu {
            get {
                return ResourceManager.GetString("strLang_hu_hu", resourceCulture);
            }
        }
        
        public static string strLang_ja_jp {
            get {
                return ResourceManager.GetString("strLang_ja_jp", resourceCulture);
            }
        }
        
        public static string strLang_ko_kr {
            get {
                return ResourceManager.GetString("strLang_ko_kr", resourceCulture);
            }
        }
        
        public static string strLang_pl_pl {
            get {
                return ResourceManager.GetString("strLang_pl_pl", resourceCulture);
            }
        }
        
        public static string strLang_ru_ru {
            get {
                return ResourceManager.GetString("strLang_ru_ru", resourceCulture);
            }
        }
        
        public static string strLang_tr_tr {
            get {
                return ResourceManager.GetString("strLang_tr_tr", resourceCulture);
            }
        }
        
        public static string strLang_zh_cn {
            get {
                return ResourceManager.GetString("strLang_zh_cn", resourceCulture);
            }
        }
        
        public static string strLang_zh_tw {
            get {
                return ResourceManager.GetString("strLang_zh_tw", resourceCulture);
            }
        }
        
        public static string strLifePercent {
            get {
                return ResourceManager.GetString("strLifePercent", resourceCulture);
            }
        }
        
        public static string strLight {
            get {
                return ResourceManager.GetString("strLight", resourceCulture);
            }
        }
        
        public static string strLightBar {
            get {
                return ResourceManager.GetString("strLightBar", resourceCulture);
            }
        }
        
        public static string strLightBarInfo {
            get {
                return ResourceManager.GetString("strLightBarInfo", resourceCulture);
            }
        }
        
        public static string strLightEffect {
            get {
                return ResourceManager.GetString("strLightEffect", resourceCulture);
            }
        }
        
        public static string strLightingMode {
            get {
                return ResourceManager.GetString("strLightingMode", resourceCulture);
            }
        }
        
        public static string strLightSettingQuestion {
            get {
                return ResourceManager.GetString("strLightSettingQuestion", resourceCulture);
            }
        }
        
        public static string strLightSettings {
            get {
                return ResourceManager.GetString("strLightSettings", resourceCulture);
            }
        }
        
        public static string strLogoTitle {
            get {
                return ResourceManager.GetString("strLogoTitle", resourceCulture);
            }
        }
        
        public static string strLogoTitleControlCenter {
            get {
                return ResourceManager.GetString("strLogoTitleControlCenter", resourceCulture);
            }
        }
        
        public static string strMarquee {
            get {
                return ResourceManager.GetString("strMarquee", resourceCulture);
            }
        }
        
        public static string strDaltaniaLogoTitle {
            get {
                return ResourceManager.GetString("strDaltaniaLogoTitle", resourceCulture);
            }
        }
        
        public static string strDaltaniaZ2LogoTitle {
            get {
                return ResourceManager.GetString("strDaltaniaZ2LogoTitle", resourceCulture);
            }
        }
        
        public static string strMemoryCurrentUsage {
            get {
                return ResourceManager.GetString("strMemoryCurrentUsage", resourceCulture);
            }
        }
        
        public static string strMinutes {
            get {
                return ResourceManager.GetString("strMinutes", resourceCulture);
            }
        }
        
        public static string strMix {
            get {
                return ResourceManager.GetString("strMix", resourceCulture);
            }
        }
        
        public static string strMovie {
            get {
                return ResourceManager.GetString("strMovie", resourceCulture);
            }
        }
        
        public static string strMsgBoxMessage {
            get {
                return ResourceManager.GetString("strMsgBoxMessage", resourceCulture);
            }
        }
        
        public static string strMultiple {
            get {
                return ResourceManager.GetString("strMultiple", resourceCulture);
            }
        }
        
        public static string strMusic {
            get {
                return ResourceManager.GetString("strMusic", resourceCulture);
            }
        }
        
        public static string strNavigation {
            get {
                return ResourceManager.GetString("strNavigation", resourceCulture);
            }
        }
        
        public static string strNeon {
            get {
                return ResourceManager.GetString("strNeon", resourceCulture);
            }
        }
        
        public static string strNightMode {
            get {
                return ResourceManager.GetString("strNightMode", resourceCulture);
            }
        }
        
        public static string strNo {
            get {
                return ResourceManager.GetString("strNo", resourceCulture);
            }
        }
        
        public static string strNVGpuBrandName {
            get {
                return ResourceManager.GetString("strNVGpuBrandName", resourceCulture);
            }
        }
        
        public static string strNVGpuType {
            get {
                return ResourceManager.GetString("strNVGpuType", resourceCulture);
            }
        }
        
        public static string strOff {
            get {
                return ResourceManager.GetString("strOff", resourceCulture);
            }
        }
        
        public static string strOK {
            get {
                return ResourceManager.GetString("strOK", resourceCulture);
            }
        }
        
        public static string strOn {
            get {
                return ResourceManager.GetString("strOn", resourceCulture);
            }
        }
        
        public static string strOnKeyPressed {
            get {
                return ResourceManager.GetString("strOnKeyPressed", resourceCulture);
            }
        }
        
        public static string strOOBE {
            get {
                return ResourceManager.GetString("strOOBE", resourceCulture);
            }
        }
        
        public static string strOSD {
            get {
                return ResourceManager.GetString("strOSD", resourceCulture);
            }
        }
        
        public static string strOSDInfo {
            get {
                return ResourceManager.GetString("strOSDInfo", resourceCulture);
            }
        }
        
        public static string strOtherSetting {
            get {
                return ResourceManager.GetString("strOtherSetting", resourceCulture);
            }
        }
        
        public static string strOverAutoApply {
            get {
                return ResourceManager.GetString("strOverAutoApply", resourceCulture);
            }
        }
        
        public static string strOverCPUCoreVoltage {
            get {
                return ResourceManager.GetString("strOverCPUCoreVoltage", resourceCulture);
            }
        }
        
        public static string strOverCPUCoreVoltageOffset {
            get {
                return ResourceManager.GetString("strOverCPUCoreVoltageOffset", resourceCulture);
            }
        }
        
        public static string strOverCPUPstate {
            get {
                return ResourceManager.GetString("strOverCPUPstate", resourceCulture);
            }
        }
        
        public static string strOverGPUCore {
            get {
                return ResourceManager.GetString("strOverGPUCore", resourceCulture);
            }
        }
        
        public static string strOverGPUdstate {
            get {
                return ResourceManager.GetString("strOverGPUdstate", resourceCulture);
            }
        }
        
        public static string strOverGPUMem {
            get {
                return ResourceManager.GetString("strOverGPUMem", resourceCulture);
            }
        }
        
        public static string strOverGPUpstate {
            get {
                return ResourceManager.GetString("strOverGPUpstate", resourceCulture);
            }
        }
        
        public static string strPerformance {
            get {
                return ResourceManager.GetString("strPerformance", resourceCulture);
            }
        }
        
        public static string strPerformanceMode {
            get {
                return ResourceManager.GetString("strPerformanceMode", resourceCulture);
            }
        }
        
        public static string strPowerLevel {
            get {
                return ResourceManager.GetString("strPowerLevel", resourceCulture);
            }
        }
        
        public static string strPowerManagement {
            get {
                return ResourceManager.GetString("strPowerManagement", resourceCulture);
            }
        }
        
        public static string strPowerSaver {
            get {
                return ResourceManager.GetString("strPowerSaver", resourceCulture);
            }
        }
        
        public static string strPowerSaving {
            get {
                return ResourceManager.GetString("strPowerSaving", resourceCulture);
            }
        }
        
        public static string strProfile {
            get {
                return ResourceManager.GetString("strProfile", resourceCulture);
            }
        }
        
        public static string strProfile1 {
            get {
                return ResourceManager.GetString("strProfile1", resourceCulture);
            }
        }
        
        public static string strProfile2 {
            get {
                return ResourceManager.GetString("strProfile2", resourceCulture);
            }
        }
        
        public static string strProfile3 {
            get {
                return ResourceManager.GetString("strProfile3", resourceCulture);
            }
        }
        
        public static string strProfile4 {
            get {
                return ResourceManager.GetString("strProfile4", resourceCulture);
            }
        }
        
        public static string strProfile5 {
            get {
                return ResourceManager.GetString("strProfile5", resourceCulture);
            }
        }
        
        public static string strProjectLight {
            get {
                return ResourceManager.GetString("strProjectLight", resourceCulture);
            }
        }
        
        public static string strProjectLightSetting {
            get {
                return ResourceManager.GetString("strProjectLightSetting", resourceCulture);
            }
        }
        
        public static string strQuestionTips {
            get {
                return ResourceManager.GetString("strQuestionTips", resourceCulture);
            }
        }
        
        public static string strR2L {
            get {
                return ResourceManager.GetString("strR2L", resourceCulture);
            }
        }
        
        public static string strRainbow {
            get {
                return ResourceManager.GetString("strRainbow", resourceCulture);
            }
        }
        
        public static string strRaindrop {
            get {
                return ResourceManager.GetString("strRaindrop", resourceCulture);
            }
        }
        
        public static string strReactive {
            get {
                return ResourceManager.GetString("strReactive", resourceCulture);
            }
        }
        
        public static string strRead {
            get {
                return ResourceManager.GetString("strRead", resourceCulture);
            }
        }
        
        public static string strReadMode {
            get {
                return ResourceManager.GetString("strReadMode", resourceCulture);
            }
        }
        
        public static string strRecovery {
            get {
                return ResourceManager.GetString("strRecovery", resourceCulture);
            }
        }
        
        public static string strRed {
            get {
                return ResourceManager.GetString("strRed", resourceCulture);
            }
        }
        
        public static string strRemaingTime {
            get {
                return ResourceManager.GetString("strRemaingTime", resourceCulture);
            }
        }
        
        public static string strRGBLBEffectSetting {
            get {
                return ResourceManager.GetString("strRGBLBEffectSetting", resourceCulture);
            }
        }
        
        public static string strRGBLBSetting {
            get {
                return ResourceManager.GetString("strRGBLBSetting", resourceCulture);
            }
        }
        
        public static string strRGBLWelcomeMode {
            get {
                return ResourceManager.GetString("strRGBLWelcomeMode", resourceCulture);
            }
        }
        
        public static string strRipple {
            get {
                return ResourceManager.GetString("strRipple", resourceCulture);
            }
        }
        
        public static string strRippleO {
            get {
                return ResourceManager.GetString("strRippleO", resourceCulture);
            }
        }
        
        public static string strSelectColor {
            get {
                return ResourceManager.GetString("strSelectColor", resourceCulture);
            }
        }
        
        public static string strSelectColor_Oemsvc {
            get {
                return ResourceManager.GetString("strSelectColor_Oemsvc", resourceCulture);
            }
        }
        
        public static string strSettings {
            get {
                return ResourceManager.GetString("strSettings", resourceCulture);
            }
        }
        
        public static string strShow {
            get {
                return ResourceManager.GetString("strShow", resourceCulture);
            }
        }
        
        public static string strSingle {
            get {
                return ResourceManager.GetString("strSingle", resourceCulture);
            }
        }
        
        public static string strSmartMode {
            get {
                return ResourceManager.GetString("strSmartMode", resourceCulture);
            }
        }
        
        public static string strSmartMode_PF_Platform {
            get {
                return ResourceManager.GetString("strSmartMode_PF_Platform", resourceCulture);
            }
        }
        
        public static string strSmartModeInfo {
            get {
                return ResourceManager.GetString("strSmartModeInfo", resourceCulture);
            }
        }
        
        public static string strSpark {
            get {
                return ResourceManager.GetString("strSpark", resourceCulture);
            }
        }
        
        public static string strSpeed {
            get {
                return ResourceManager.GetString("strSpeed", resourceCulture);
            }
        }
        
        public static string strSSD1Interface {
            get {
                return ResourceManager.GetString("strSSD1Interface", resourceCulture);
            }
        }
        
        public static string strSSD1PowerCount {
            get {
                return ResourceManager.GetString("strSSD1PowerCount", resourceCulture);
            }
        }
        
        public static string strSSD1PowerHour {
            get {
                return ResourceManager.GetString("strSSD1PowerHour", resourceCulture);
            }
        }
        
        public static string strSSD1Temp {
            get {
                return ResourceManager.GetString("strSSD1Temp", resourceCulture);
            }
        }
        
        public static string strSSD2Interface {
            get {
                return ResourceManager.GetString("strSSD2Interface", resourceCulture);
            }
        }
        
        public static string strSSD2PowerCount {
            get {
                return ResourceManager.GetString("strSSD2PowerCount", resourceCulture);
            }
        }
        
        public static string strSSD2PowerHour {
            get {
                return ResourceManager.GetString("strSSD2PowerHour", resourceCulture);
            }
        }
        
        public static string strSSD2Temp {
            get {
                return ResourceManager.GetString("strSSD2Temp", resourceCulture);
            }
        }
        
        public static string strSSDInterface {
            get {
                return ResourceManager.GetString("strSSDInterface", resourceCulture);
            }
        }
        
        public static string strSSDPowerCount {
            get {
                return ResourceManager.GetString("strSSDPowerCount", resourceCulture);
            }
        }
        
        public static string strSSDPowerHour {
            get {
                return ResourceManager.GetString("strSSDPowerHour", resourceCulture);
            }
        }
        
        public static string strSSDTemp {
            get {
                return ResourceManager.GetString("strSSDTemp", resourceCulture);
            }
        }
        
        public static string strStack {
            get {
                return ResourceManager.GetString("strStack", resourceCulture);
            }
        }
        
        public static string strStandard {
            get {
                return ResourceManager.GetString("strStandard", resourceCulture);
            }
        }
        
        public static string strStartSetting {
            get {
                return ResourceManager.GetString("strStartSetting", resourceCulture);
            }
        }
        
        public static string strStartSettingInfo {
            get {
                return ResourceManager.GetString("strStartSettingInfo", resourceCulture);
            }
        }
        
        public static string strSync {
            get {
                return ResourceManager.GetString("strSync", resourceCulture);
            }
        }
        
        public static string strT2B {
            get {
                return ResourceManager.GetString("strT2B", resourceCulture);
            }
        }
        
        public static string strTemerature {
            get {
                return ResourceManager.GetString("strTemerature", resourceCulture);
            }
        }
        
        public static string strTempLv1FanspeedBtnDownTip {
            get {
                return ResourceManager.GetString("strTempLv1FanspeedBtnDownTip", resourceCulture);
            }
        }
        
        public static string strTempLv1FanspeedBtnUpTip {
            get {
                return ResourceManager.GetString("strTempLv1FanspeedBtnUpTip", resourceCulture);
            }
        }
        
        public static string strTempLv2FanspeedBtnDownTip {
            get {
                return ResourceManager.GetString("strTempLv2FanspeedBtnDownTip", resourceCulture);
            }
        }
        
        public static string strTempLv2FanspeedBtnUpTip {
            get {
                return ResourceManager.GetString("strTempLv2FanspeedBtnUpTip", resourceCulture);
            }
        }
        
        public static string strTempLv3FanspeedBtnDownTip {
            get {
                return ResourceManager.GetString("strTempLv3FanspeedBtnDownTip", resourceCulture);
            }
        }
        
        public static string strTempLv3FanspeedBtnUpTip {
            get {
                return ResourceManager.GetString("strTempLv3FanspeedBtnUpTip", resourceCulture);
            }
        }
        
        public static string strTempLv4FanspeedBtnDownTip {
            get {
                return ResourceManager.GetString("strTempLv4FanspeedBtnDownTip", resourceCulture);
            }
        }
        
        public static string strTempLv4FanspeedBtnUpTip {
            get {
                return ResourceManager.GetString("strTempLv4FanspeedBtnUpTip", resourceCulture);
            }
        }
        
        public static string strTempLv5FanspeedBtnDownTip {
            get {
                return ResourceManager.GetString("strTempLv5FanspeedBtnDownTip", resourceCulture);
            }
        }
        
        public static string strTempLv5FanspeedBtnUpTip {
            get {
                return ResourceManager.GetString("strTempLv5FanspeedBtnUpTip", resourceCulture);
            }
        }
        
        public static string strTitle {
            get {
                return ResourceManager.GetString("strTitle", resourceCulture);
            }
        }
        
        public static string strTurboMode {
            get {
                return ResourceManager.GetString("strTurboMode", resourceCulture);
            }
        }
        
        public static string strTurboModeHigh {
            get {
                return ResourceManager.GetString("strTurboModeHigh", resourceCulture);
            }
        }
        
        public static string strTurboModeInfo {
            get {
                return ResourceManager.GetString("strTurboModeInfo", resourceCulture);
            }
        }
        
        public static string strTurboModeLow {
            get {
                return ResourceManager.GetString("strTurboModeLow", resourceCulture);
            }
        }
        
        public static string strTurboModeMiddle {
            get {
                return ResourceManager.GetString("strTurboModeMiddle", resourceCulture);
            }
        }
        
        public static string strTypehere {
            get {
                return ResourceManager.GetString("strTypehere", resourceCulture);
            }
        }
        
        public static string strUp {
            get {
                return ResourceManager.GetString("strUp", resourceCulture);
            }
        }
        
        public static string strUSBCharge {
            get {
                return ResourceManager.GetString("strUSBCharge", resourceCulture);
            }
        }
        
        public static string strUSBChargeInfo {
            get {
                return ResourceManager.GetString("strUSBChargeInfo", resourceCulture);
            }
        }
        
        public static string strUserMode {
            get {
                return ResourceManager.GetString("strUserMode", resourceCulture);
            }
        }
        
        public static string strVbiosVersion {
            get {
                return ResourceManager.GetString("strVbiosVersion", resourceCulture);
            }
        }
        
        public static string strVersion {
            get {
                return ResourceManager.GetString("strVersion", resourceCulture);
            }
        }
        
        public static string strVideoMode {
            get {
                return ResourceManager.GetString("strVideoMode", resourceCulture);
            }
        }
        
        public static string strView {
            get {
                return ResourceManager.GetString("strView", resourceCulture);
            }
        }
        
        public static string strWave {
            get {
                return ResourceManager.GetString("strWave", resourceCulture);
            }
        }
        
        public static string strWelcomeMode {
            get {
                return ResourceManager.GetString("strWelcomeMode", resourceCulture);
            }
        }
        
        public static string strWinKey {
            get {
                return ResourceManager.GetString("strWinKey", resourceCulture);
            }
        }
        
        public static string strWinKeyInfo {
            get {
                return ResourceManager.GetString("strWinKeyInfo", resourceCulture);
            }
        }
        
        public static string strYes {
            get {
                return ResourceManager.GetString("strYes", resourceCulture);
            }
        }
        
        public static string Themes_Blue {
            get {
                return ResourceManager.GetString("Themes_Blue", resourceCulture);
            }
        }
        
        public static string Themes_Red {
            get {
                return ResourceManager.GetString("Themes_Red", resourceCulture);
            }
        }
    }
}
