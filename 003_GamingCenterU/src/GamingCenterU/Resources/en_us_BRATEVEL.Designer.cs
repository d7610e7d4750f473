namespace GamingCenterU.Resources {
    
    
    /// <summary>
    ///  一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class en_us_BRATEVEL {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal en_us_BRATEVEL() {
        }
        
        /// <summary>
        ///  返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GamingCenterU.Resources.en-us-BRATEVEL", typeof(en_us_BRATEVEL).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///  使用此强类型资源类，为所有资源查找
        ///  重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string strabnormal {
            get {
                return ResourceManager.GetString("strabnormal", resourceCulture);
            }
        }
        
        internal static string strabnormalBatCharge {
            get {
                return ResourceManager.GetString("strabnormalBatCharge", resourceCulture);
            }
        }
        
        internal static string strabnormalBatYear {
            get {
                return ResourceManager.GetString("strabnormalBatYear", resourceCulture);
            }
        }
        
        internal static string strabnormalCPUFan {
            get {
                return ResourceManager.GetString("strabnormalCPUFan", resourceCulture);
            }
        }
        
        internal static string strabnormalCPUTemp {
            get {
                return ResourceManager.GetString("strabnormalCPUTemp", resourceCulture);
            }
        }
        
        internal static string strabnormalGPUTemp {
            get {
                return ResourceManager.GetString("strabnormalGPUTemp", resourceCulture);
            }
        }
        
        internal static string strabnormalSysNoBat {
            get {
                return ResourceManager.GetString("strabnormalSysNoBat", resourceCulture);
            }
        }
        
        internal static string strAbout {
            get {
                return ResourceManager.GetString("strAbout", resourceCulture);
            }
        }
        
        internal static string strAdvancedSettings {
            get {
                return ResourceManager.GetString("strAdvancedSettings", resourceCulture);
            }
        }
        
        internal static string strAdvanceEco {
            get {
                return ResourceManager.GetString("strAdvanceEco", resourceCulture);
            }
        }
        
        internal static string strAdvanceStd {
            get {
                return ResourceManager.GetString("strAdvanceStd", resourceCulture);
            }
        }
        
        internal static string strAlphabet {
            get {
                return ResourceManager.GetString("strAlphabet", resourceCulture);
            }
        }
        
        internal static string strApplyClose {
            get {
                return ResourceManager.GetString("strApplyClose", resourceCulture);
            }
        }
        
        internal static string strApplyColor {
            get {
                return ResourceManager.GetString("strApplyColor", resourceCulture);
            }
        }
        
        internal static string strAurora {
            get {
                return ResourceManager.GetString("strAurora", resourceCulture);
            }
        }
        
        internal static string strAuto {
            get {
                return ResourceManager.GetString("strAuto", resourceCulture);
            }
        }
        
        internal static string strB2T {
            get {
                return ResourceManager.GetString("strB2T", resourceCulture);
            }
        }
        
        internal static string strBalanced {
            get {
                return ResourceManager.GetString("strBalanced", resourceCulture);
            }
        }
        
        internal static string strBasicSetting {
            get {
                return ResourceManager.GetString("strBasicSetting", resourceCulture);
            }
        }
        
        internal static string strBatAlert {
            get {
                return ResourceManager.GetString("strBatAlert", resourceCulture);
            }
        }
        
        internal static string strBattery {
            get {
                return ResourceManager.GetString("strBattery", resourceCulture);
            }
        }
        
        internal static string strBlue {
            get {
                return ResourceManager.GetString("strBlue", resourceCulture);
            }
        }
        
        internal static string strBreathing {
            get {
                return ResourceManager.GetString("strBreathing", resourceCulture);
            }
        }
        
        internal static string strBreathingLightEffect {
            get {
                return ResourceManager.GetString("strBreathingLightEffect", resourceCulture);
            }
        }
        
        internal static string strBright {
            get {
                return ResourceManager.GetString("strBright", resourceCulture);
            }
        }
        
        internal static string strCancelSelected {
            get {
                return ResourceManager.GetString("strCancelSelected", resourceCulture);
            }
        }
        
        internal static string strCharge {
            get {
                return ResourceManager.GetString("strCharge", resourceCulture);
            }
        }
        
        internal static string strClear {
            get {
                return ResourceManager.GetString("strClear", resourceCulture);
            }
        }
        
        internal static string strClose {
            get {
                return ResourceManager.GetString("strClose", resourceCulture);
            }
        }
        
        internal static string strCloseTimerDiscription {
            get {
                return ResourceManager.GetString("strCloseTimerDiscription", resourceCulture);
            }
        }
        
        internal static string strColdMode {
            get {
                return ResourceManager.GetString("strColdMode", resourceCulture);
            }
        }
        
        internal static string strColdModeInfo {
            get {
                return ResourceManager.GetString("strColdModeInfo", resourceCulture);
            }
        }
        
        internal static string strColorPick {
            get {
                return ResourceManager.GetString("strColorPick", resourceCulture);
            }
        }
        
        internal static string strColorSetting {
            get {
                return ResourceManager.GetString("strColorSetting", resourceCulture);
            }
        }
        
        internal static string strColorTemp {
            get {
                return ResourceManager.GetString("strColorTemp", resourceCulture);
            }
        }
        
        internal static string strComputerInfo {
            get {
                return ResourceManager.GetString("strComputerInfo", resourceCulture);
            }
        }
        
        internal static string strComputerMonitor {
            get {
                return ResourceManager.GetString("strComputerMonitor", resourceCulture);
            }
        }
        
        internal static string strComputerStatus {
            get {
                return ResourceManager.GetString("strComputerStatus", resourceCulture);
            }
        }
        
        internal static string strConfirm {
            get {
                return ResourceManager.GetString("strConfirm", resourceCulture);
            }
        }
        
        internal static string strContrast {
            get {
                return ResourceManager.GetString("strContrast", resourceCulture);
            }
        }
        
        internal static string strCPU {
            get {
                return ResourceManager.GetString("strCPU", resourceCulture);
            }
        }
        
        internal static string strCPUAlert {
            get {
                return ResourceManager.GetString("strCPUAlert", resourceCulture);
            }
        }
        
        internal static string strCustom {
            get {
                return ResourceManager.GetString("strCustom", resourceCulture);
            }
        }
        
        internal static string strCustomize {
            get {
                return ResourceManager.GetString("strCustomize", resourceCulture);
            }
        }
        
        internal static string strCustomize_PF_Platform {
            get {
                return ResourceManager.GetString("strCustomize_PF_Platform", resourceCulture);
            }
        }
        
        internal static string strCustomizeInfo {
            get {
                return ResourceManager.GetString("strCustomizeInfo", resourceCulture);
            }
        }
        
        internal static string strCustomMode {
            get {
                return ResourceManager.GetString("strCustomMode", resourceCulture);
            }
        }
        
        internal static string strDefault {
            get {
                return ResourceManager.GetString("strDefault", resourceCulture);
            }
        }
        
        internal static string strDetailTitle {
            get {
                return ResourceManager.GetString("strDetailTitle", resourceCulture);
            }
        }
        
        internal static string strDGPU {
            get {
                return ResourceManager.GetString("strDGPU", resourceCulture);
            }
        }
        
        internal static string strDGPUInfo {
            get {
                return ResourceManager.GetString("strDGPUInfo", resourceCulture);
            }
        }
        
        internal static string strDirection {
            get {
                return ResourceManager.GetString("strDirection", resourceCulture);
            }
        }
        
        internal static string strDiskDay {
            get {
                return ResourceManager.GetString("strDiskDay", resourceCulture);
            }
        }
        
        internal static string strDiskDetail {
            get {
                return ResourceManager.GetString("strDiskDetail", resourceCulture);
            }
        }
        
        internal static string strDiskHour {
            get {
                return ResourceManager.GetString("strDiskHour", resourceCulture);
            }
        }
        
        internal static string strDiskInfo {
            get {
                return ResourceManager.GetString("strDiskInfo", resourceCulture);
            }
        }
        
        internal static string strDiskTimes {
            get {
                return ResourceManager.GetString("strDiskTimes", resourceCulture);
            }
        }
        
        internal static string strDisplay {
            get {
                return ResourceManager.GetString("strDisplay", resourceCulture);
            }
        }
        
        internal static string strDisplayBlue {
            get {
                return ResourceManager.GetString("strDisplayBlue", resourceCulture);
            }
        }
        
        internal static string strDisplayGreen {
            get {
                return ResourceManager.GetString("strDisplayGreen", resourceCulture);
            }
        }
        
        internal static string strDisplayPerf {
            get {
                return ResourceManager.GetString("strDisplayPerf", resourceCulture);
            }
        }
        
        public static string strDisplayPerfInfo {
            get {
                return ResourceManager.GetString("strDisplayPerfInfo", resourceCulture);
            }
        }
        
        internal static string strDisplayPower {
            get {
                return ResourceManager.GetString("strDisplayPower", resourceCulture);
            }
        }
        
        internal static string strDisplayPowerInfo {
            get {
                return ResourceManager.GetString("strDisplayPowerInfo", resourceCulture);
            }
        }
        
        internal static string strDisplayRed {
            get {
                return ResourceManager.GetString("strDisplayRed", resourceCulture);
            }
        }
        
        internal static string strDisplaySave {
            get {
                return ResourceManager.GetString("strDisplaySave", resourceCulture);
            }
        }
        
        internal static string strDownload {
            get {
                return ResourceManager.GetString("strDownload", resourceCulture);
            }
        }
        
        internal static string strEffect {
            get {
                return ResourceManager.GetString("strEffect", resourceCulture);
            }
        }
        
        internal static string strEffectSetting {
            get {
                return ResourceManager.GetString("strEffectSetting", resourceCulture);
            }
        }
        
        internal static string strFanEnhanced {
            get {
                return ResourceManager.GetString("strFanEnhanced", resourceCulture);
            }
        }
        
        internal static string strFanManagement {
            get {
                return ResourceManager.GetString("strFanManagement", resourceCulture);
            }
        }
        
        internal static string strFanSave {
            get {
                return ResourceManager.GetString("strFanSave", resourceCulture);
            }
        }
        
        internal static string strFanSetting {
            get {
                return ResourceManager.GetString("strFanSetting", resourceCulture);
            }
        }
        
        internal static string strFanSpeed {
            get {
                return ResourceManager.GetString("strFanSpeed", resourceCulture);
            }
        }
        
        internal static string strFastSwitch {
            get {
                return ResourceManager.GetString("strFastSwitch", resourceCulture);
            }
        }
        
        internal static string strFlash {
            get {
                return ResourceManager.GetString("strFlash", resourceCulture);
            }
        }
        
        internal static string strFourSingleColor {
            get {
                return ResourceManager.GetString("strFourSingleColor", resourceCulture);
            }
        }
        
        internal static string strFrameBufferSize {
            get {
                return ResourceManager.GetString("strFrameBufferSize", resourceCulture);
            }
        }
        
        internal static string strFullyCharge {
            get {
                return ResourceManager.GetString("strFullyCharge", resourceCulture);
            }
        }
        
        internal static string strGame {
            get {
                return ResourceManager.GetString("strGame", resourceCulture);
            }
        }
        
        internal static string strGame_PF_Platform {
            get {
                return ResourceManager.GetString("strGame_PF_Platform", resourceCulture);
            }
        }
        
        internal static string strGameMode {
            get {
                return ResourceManager.GetString("strGameMode", resourceCulture);
            }
        }
        
        internal static string strGameModeInfo {
            get {
                return ResourceManager.GetString("strGameModeInfo", resourceCulture);
            }
        }
        
        internal static string strGaming {
            get {
                return ResourceManager.GetString("strGaming", resourceCulture);
            }
        }
        
        internal static string strGaming_PF_Platform {
            get {
                return ResourceManager.GetString("strGaming_PF_Platform", resourceCulture);
            }
        }
        
        internal static string strGamingMode {
            get {
                return ResourceManager.GetString("strGamingMode", resourceCulture);
            }
        }
        
        internal static string strGamingMode_PF_Platform {
            get {
                return ResourceManager.GetString("strGamingMode_PF_Platform", resourceCulture);
            }
        }
        
        internal static string strGPU {
            get {
                return ResourceManager.GetString("strGPU", resourceCulture);
            }
        }
        
        internal static string strGPUAlert {
            get {
                return ResourceManager.GetString("strGPUAlert", resourceCulture);
            }
        }
        
        internal static string strGPUFreq {
            get {
                return ResourceManager.GetString("strGPUFreq", resourceCulture);
            }
        }
        
        internal static string strGPUInfo {
            get {
                return ResourceManager.GetString("strGPUInfo", resourceCulture);
            }
        }
        
        internal static string strGPUMemFreq {
            get {
                return ResourceManager.GetString("strGPUMemFreq", resourceCulture);
            }
        }
        
        internal static string strGPUPerformanceState {
            get {
                return ResourceManager.GetString("strGPUPerformanceState", resourceCulture);
            }
        }
        
        internal static string strGPUStatus {
            get {
                return ResourceManager.GetString("strGPUStatus", resourceCulture);
            }
        }
        
        internal static string strGreen {
            get {
                return ResourceManager.GetString("strGreen", resourceCulture);
            }
        }
        
        internal static string strIxridexColdMode {
            get {
                return ResourceManager.GetString("strIxridexColdMode", resourceCulture);
            }
        }
        
        internal static string strIxridexWelcomeMode {
            get {
                return ResourceManager.GetString("strIxridexWelcomeMode", resourceCulture);
            }
        }
        
        internal static string strHardDisk {
            get {
                return ResourceManager.GetString("strHardDisk", resourceCulture);
            }
        }
        
        internal static string strHDDInterface {
            get {
                return ResourceManager.GetString("strHDDInterface", resourceCulture);
            }
        }
        
        internal static string strHDDPowerCount {
            get {
                return ResourceManager.GetString("strHDDPowerCount", resourceCulture);
            }
        }
        
        internal static string strHDDPowerHour {
            get {
                return ResourceManager.GetString("strHDDPowerHour", resourceCulture);
            }
        }
        
        internal static string strHDDTemp {
            get {
                return ResourceManager.GetString("strHDDTemp", resourceCulture);
            }
        }
        
        internal static string strHeatDissipationFast {
            get {
                return ResourceManager.GetString("strHeatDissipationFast", resourceCulture);
            }
        }
        
        internal static string strHeatDissipationMiddle {
            get {
                return ResourceManager.GetString("strHeatDissipationMiddle", resourceCulture);
            }
        }
        
        internal static string strHeatDissipationSlow {
            get {
                return ResourceManager.GetString("strHeatDissipationSlow", resourceCulture);
            }
        }
        
        internal static string strHiPerformance {
            get {
                return ResourceManager.GetString("strHiPerformance", resourceCulture);
            }
        }
        
        internal static string strImpact {
            get {
                return ResourceManager.GetString("strImpact", resourceCulture);
            }
        }
        
        internal static string strInterfaceVersionString {
            get {
                return ResourceManager.GetString("strInterfaceVersionString", resourceCulture);
            }
        }
        
        internal static string strInternet {
            get {
                return ResourceManager.GetString("strInternet", resourceCulture);
            }
        }
        
        internal static string strKBBL {
            get {
                return ResourceManager.GetString("strKBBL", resourceCulture);
            }
        }
        
        internal static string strKBLight {
            get {
                return ResourceManager.GetString("strKBLight", resourceCulture);
            }
        }
        
        internal static string strKBLight_PF_Platform {
            get {
                return ResourceManager.GetString("strKBLight_PF_Platform", resourceCulture);
            }
        }
        
        internal static string strKBLightInfo {
            get {
                return ResourceManager.GetString("strKBLightInfo", resourceCulture);
            }
        }
        
        internal static string strKBLightInfo_PF_Platform {
            get {
                return ResourceManager.GetString("strKBLightInfo_PF_Platform", resourceCulture);
            }
        }
        
        internal static string strKBTips {
            get {
                return ResourceManager.GetString("strKBTips", resourceCulture);
            }
        }
        
        internal static string strkeyboardBrightness {
            get {
                return ResourceManager.GetString("strkeyboardBrightness", resourceCulture);
            }
        }
        
        internal static string strKeyboardGamingMode {
            get {
                return ResourceManager.GetString("strKeyboardGamingMode", resourceCulture);
            }
        }
        
        internal static string strkeyboardSpeed {
            get {
                return ResourceManager.GetString("strkeyboardSpeed", resourceCulture);
            }
        }
        
        internal static string strL2R {
            get {
                return ResourceManager.GetString("strL2R", resourceCulture);
            }
        }
        
        internal static string strLang {
            get {
                return ResourceManager.GetString("strLang", resourceCulture);
            }
        }
        
        internal static string strLang_de_de {
            get {
                return ResourceManager.GetString("strLang_de_de", resourceCulture);
            }
        }
        
        internal static string strLang_en_us {
            get {
                return ResourceManager.GetString("strLang_en_us", resourceCulture);
            }
        }
        
        internal static string strLang_hu_hu {
            get {
                return ResourceManager.GetString("strLang_hu_hu", resourceCulture);
            }
        }
        
        internal static string strLang_ja_jp {
            get {
                return ResourceManager.GetString("strLang_ja_jp", resourceCulture);
            }
        }
        
        internal static string strLang_ko_kr {
            get {
                return ResourceManager.GetString("strLang_ko_kr", resourceCulture);
            }
        }
        
        internal static string strLang_pl_pl {
            get {
                return ResourceManager.GetString("strLang_pl_pl", resourceCulture);
            }
        }
        
        internal static string strLang_ru_ru {
            get {
                return ResourceManager.GetString("strLang_ru_ru", resourceCulture);
            }
        }
        
        internal static string strLang_tr_tr {
            get {
                return ResourceManager.GetString("strLang_tr_tr", resourceCulture);
            }
        }
        
        internal static string strLang_zh_cn {
            get {
                return ResourceManager.GetString("strLang_zh_cn", resourceCulture);
            }
        }
        
        internal static string strLang_zh_tw {
            get {
                return ResourceManager.GetString("strLang_zh_tw", resourceCulture);
            }
        }
        
        internal static string strLifePercent {
            get {
                return ResourceManager.GetString("strLifePercent", resourceCulture);
            }
        }
        
        internal static string strLight {
            get {
                return ResourceManager.GetString("strLight", resourceCulture);
            }
        }
        
        internal static string strLightBar {
            get {
                return ResourceManager.GetString("strLightBar", resourceCulture);
            }
        }
        
        internal static string strLightBarInfo {
            get {
                return ResourceManager.GetString("strLightBarInfo", resourceCulture);
            }
        }
        
        internal static string strLightEffect {
            get {
                return ResourceManager.GetString("strLightEffect", resourceCulture);
            }
        }
        
        internal static string strLightingMode {
            get {
                return ResourceManager.GetString("strLightingMode", resourceCulture);
            }
        }
        
        internal static string strLightSettingQuestion {
            get {
                return ResourceManager.GetString("strLightSettingQuestion", resourceCulture);
            }
        }
        
        internal static string strLightSettings {
            get {
                return ResourceManager.GetString("strLightSettings", resourceCulture);
            }
        }
        
        internal static string strLogoTitle {
            get {
                return ResourceManager.GetString("strLogoTitle", resourceCulture);
            }
        }
        
        internal static string strLogoTitleControlCenter {
            get {
                return ResourceManager.GetString("strLogoTitleControlCenter", resourceCulture);
            }
        }
        
        internal static string strMarquee {
            get {
                return ResourceManager.GetString("strMarquee", resourceCulture);
            }
        }
        
        internal static string strDaltaniaLogoTitle {
            get {
                return ResourceManager.GetString("strDaltaniaLogoTitle", resourceCulture);
            }
        }
        
        internal static string strDaltaniaZ2LogoTitle {
            get {
                return ResourceManager.GetString("strDaltaniaZ2LogoTitle", resourceCulture);
            }
        }
        
        internal static string strMemoryCurrentUsage {
            get {
                return ResourceManager.GetString("strMemoryCurrentUsage", resourceCulture);
            }
        }
        
        internal static string strMinutes {
            get {
                return ResourceManager.GetString("strMinutes", resourceCulture);
            }
        }
        
        internal static string strMix {
            get {
                return ResourceManager.GetString("strMix", resourceCulture);
            }
        }
        
        internal static string strMovie {
            get {
                return ResourceManager.GetString("strMovie", resourceCulture);
            }
        }
        
        internal static string strMsgBoxMessage {
            get {
                return ResourceManager.GetString("strMsgBoxMessage", resourceCulture);
            }
        }
        
        internal static string strMultiple {
            get {
                return ResourceManager.GetString("strMultiple", resourceCulture);
            }
        }
        
        internal static string strMusic {
            get {
                return ResourceManager.GetString("strMusic", resourceCulture);
            }
        }
        
        internal static string strNavigation {
            get {
                return ResourceManager.GetString("strNavigation", resourceCulture);
            }
        }
        
        internal static string strNeon {
            get {
                return ResourceManager.GetString("strNeon", resourceCulture);
            }
        }
        
        internal static string strNightMode {
            get {
                return ResourceManager.GetString("strNightMode", resourceCulture);
            }
        }
        
        internal static string strNo {
            get {
                return ResourceManager.GetString("strNo", resourceCulture);
            }
        }
        
        internal static string strNVGpuBrandName {
            get {
                return ResourceManager.GetString("strNVGpuBrandName", resourceCulture);
            }
        }
        
        internal static string strNVGpuType {
            get {
                return ResourceManager.GetString("strNVGpuType", resourceCulture);
            }
        }
        
        internal static string strOff {
            get {
                return ResourceManager.GetString("strOff", resourceCulture);
            }
        }
        
        internal static string strOK {
            get {
                return ResourceManager.GetString("strOK", resourceCulture);
            }
        }
        
        internal static string strOn {
            get {
                return ResourceManager.GetString("strOn", resourceCulture);
            }
        }
        
        internal static string strOnKeyPressed {
            get {
                return ResourceManager.GetString("strOnKeyPressed", resourceCulture);
            }
        }
        
        internal static string strOOBE {
            get {
                return ResourceManager.GetString("strOOBE", resourceCulture);
            }
        }
        
        internal static string strOSD {
            get {
                return ResourceManager.GetString("strOSD", resourceCulture);
            }
        }
        
        internal static string strOSDInfo {
            get {
                return ResourceManager.GetString("strOSDInfo", resourceCulture);
            }
        }
        
        internal static string strOtherSetting {
            get {
                return ResourceManager.GetString("strOtherSetting", resourceCulture);
            }
        }
        
        internal static string strOverAutoApply {
            get {
                return ResourceManager.GetString("strOverAutoApply", resourceCulture);
            }
        }
        
        internal static string strOverCPUCoreVoltage {
            get {
                return ResourceManager.GetString("strOverCPUCoreVoltage", resourceCulture);
            }
        }
        
        internal static string strOverCPUCoreVoltageOffset {
            get {
                return ResourceManager.GetString("strOverCPUCoreVoltageOffset", resourceCulture);
            }
        }
        
        internal static string strOverCPUPstate {
            get {
                return ResourceManager.GetString("strOverCPUPstate", resourceCulture);
            }
        }
        
        internal static string strOverGPUCore {
            get {
                return ResourceManager.GetString("strOverGPUCore", resourceCulture);
            }
        }
        
        internal static string strOverGPUdstate {
            get {
                return ResourceManager.GetString("strOverGPUdstate", resourceCulture);
            }
        }
        
        internal static string strOverGPUMem {
            get {
                return ResourceManager.GetString("strOverGPUMem", resourceCulture);
            }
        }
        
        internal static string strOverGPUpstate {
            get {
                return ResourceManager.GetString("strOverGPUpstate", resourceCulture);
            }
        }
        
        internal static string strPerformance {
            get {
                return ResourceManager.GetString("strPerformance", resourceCulture);
            }
        }
        
        internal static string strPerformanceMode {
            get {
                return ResourceManager.GetString("strPerformanceMode", resourceCulture);
            }
        }
        
        internal static string strPowerLevel {
            get {
                return ResourceManager.GetString("strPowerLevel", resourceCulture);
            }
        }
        
        internal static string strPowerManagement {
            get {
                return ResourceManager.GetString("strPowerManagement", resourceCulture);
            }
        }
        
        internal static string strPowerSaver {
            get {
                return ResourceManager.GetString("strPowerSaver", resourceCulture);
            }
        }
        
        internal static string strPowerSaving {
            get {
                return ResourceManager.GetString("strPowerSaving", resourceCulture);
            }
        }
        
        internal static string strProfile {
            get {
                return ResourceManager.GetString("strProfile", resourceCulture);
            }
        }
        
        internal static string strProfile1 {
            get {
                return ResourceManager.GetString("strProfile1", resourceCulture);
            }
        }
        
        internal static string strProfile2 {
            get {
                return ResourceManager.GetString("strProfile2", resourceCulture);
            }
        }
        
        internal static string strProfile3 {
            get {
                return ResourceManager.GetString("strProfile3", resourceCulture);
            }
        }
        
        internal static string strProfile4 {
            get {
                return ResourceManager.GetString("strProfile4", resourceCulture);
            }
        }
        
        internal static string strProfile5 {
            get {
                return ResourceManager.GetString("strProfile5", resourceCulture);
            }
        }
        
        internal static string strProjectLight {
            get {
                return ResourceManager.GetString("strProjectLight", resourceCulture);
            }
        }
        
        internal static string strProjectLightSetting {
            get {
                return ResourceManager.GetString("strProjectLightSetting", resourceCulture);
            }
        }
        
        internal static string strQuestionTips {
            get {
                return ResourceManager.GetString("strQuestionTips", resourceCulture);
            }
        }
        
        internal static string strR2L {
            get {
                return ResourceManager.GetString("strR2L", resourceCulture);
            }
        }
        
        internal static string strRainbow {
            get {
                return ResourceManager.GetString("strRainbow", resourceCulture);
            }
        }
        
        internal static string strRaindrop {
            get {
                return ResourceManager.GetString("strRaindrop", resourceCulture);
            }
        }
        
        internal static string strReactive {
            get {
                return ResourceManager.GetString("strReactive", resourceCulture);
            }
        }
        
        internal static string strRead {
            get {
                return ResourceManager.GetString("strRead", resourceCulture);
            }
        }
        
        internal static string strReadMode {
            get {
                return ResourceManager.GetString("strReadMode", resourceCulture);
            }
        }
        
        internal static string strRecovery {
            get {
                return ResourceManager.GetString("strRecovery", resourceCulture);
            }
        }
        
        internal static string strRed {
            get {
                return ResourceManager.GetString("strRed", resourceCulture);
            }
        }
        
        internal static string strRemaingTime {
            get {
                return ResourceManager.GetString("strRemaingTime", resourceCulture);
            }
        }
        
        internal static string strRGBLBEffectSetting {
            get {
                return ResourceManager.GetString("strRGBLBEffectSetting", resourceCulture);
            }
        }
        
        internal static string strRGBLBSetting {
            get {
                return ResourceManager.GetString("strRGBLBSetting", resourceCulture);
            }
        }
        
        internal static string strRGBLWelcomeMode {
            get {
                return ResourceManager.GetString("strRGBLWelcomeMode", resourceCulture);
            }
        }
        
        internal static string strRipple {
            get {
                return ResourceManager.GetString("strRipple", resourceCulture);
            }
        }
        
        internal static string strRippleO {
            get {
                return ResourceManager.GetString("strRippleO", resourceCulture);
            }
        }
        
        internal static string strSelectColor {
            get {
                return ResourceManager.GetString("strSelectColor", resourceCulture);
            }
        }
        
        internal static string strSelectColor_Oemsvc {
            get {
                return ResourceManager.GetString("strSelectColor_Oemsvc", resourceCulture);
            }
        }
        
        internal static string strSettings {
            get {
                return ResourceManager.GetString("strSettings", resourceCulture);
            }
        }
        
        internal static string strShow {
            get {
                return ResourceManager.GetString("strShow", resourceCulture);
            }
        }
        
        internal static string strSingle {
            get {
                return ResourceManager.GetString("strSingle", resourceCulture);
            }
        }
        
        internal static string strSmartMode {
            get {
                return ResourceManager.GetString("strSmartMode", resourceCulture);
            }
        }
        
        internal static string strSmartMode_PF_Platform {
            get {
                return ResourceManager.GetString("strSmartMode_PF_Platform", resourceCulture);
            }
        }
        
        internal static string strSmartModeInfo {
            get {
                return ResourceManager.GetString("strSmartModeInfo", resourceCulture);
            }
        }
        
        internal static string strSpark {
            get {
                return ResourceManager.GetString("strSpark", resourceCulture);
            }
        }
        
        internal static string strSpeed {
            get {
                return ResourceManager.GetString("strSpeed", resourceCulture);
            }
        }
        
        internal static string strSSD1Interface {
            get {
                return ResourceManager.GetString("strSSD1Interface", resourceCulture);
            }
        }
        
        internal static string strSSD1PowerCount {
            get {
                return ResourceManager.GetString("strSSD1PowerCount", resourceCulture);
            }
        }
        
        internal static string strSSD1PowerHour {
            get {
                return ResourceManager.GetString("strSSD1PowerHour", resourceCulture);
            }
        }
        
        internal static string strSSD1Temp {
            get {
                return ResourceManager.GetString("strSSD1Temp", resourceCulture);
            }
        }
        
        internal static string strSSD2Interface {
            get {
                return ResourceManager.GetString("strSSD2Interface", resourceCulture);
            }
        }
        
        internal static string strSSD2PowerCount {
            get {
                return ResourceManager.GetString("strSSD2PowerCount", resourceCulture);
            }
        }
        
        internal static string strSSD2PowerHour {
            get {
                return ResourceManager.GetString("strSSD2PowerHour", resourceCulture);
            }
        }
        
        internal static string strSSD2Temp {
            get {
                return ResourceManager.GetString("strSSD2Temp", resourceCulture);
            }
        }
        
        internal static string strSSDInterface {
            get {
                return ResourceManager.GetString("strSSDInterface", resourceCulture);
            }
        }
        
        internal static string strSSDPowerCount {
            get {
                return ResourceManager.GetString("strSSDPowerCount", resourceCulture);
            }
        }
        
        internal static string strSSDPowerHour {
            get {
                return ResourceManager.GetString("strSSDPowerHour", resourceCulture);
            }
        }
        
        internal static string strSSDTemp {
            get {
                return ResourceManager.GetString("strSSDTemp", resourceCulture);
            }
        }
        
        internal static string strStack {
            get {
                return ResourceManager.GetString("strStack", resourceCulture);
            }
        }
        
        internal static string strStandard {
            get {
                return ResourceManager.GetString("strStandard", resourceCulture);
            }
        }
        
        internal static string strStartSetting {
            get {
                return ResourceManager.GetString("strStartSetting", resourceCulture);
            }
        }
        
        internal static string strStartSettingInfo {
            get {
                return ResourceManager.GetString("strStartSettingInfo", resourceCulture);
            }
        }
        
        internal static string strSync {
            get {
                return ResourceManager.GetString("strSync", resourceCulture);
            }
        }
        
        internal static string strT2B {
            get {
                return ResourceManager.GetString("strT2B", resourceCulture);
            }
        }
        
        internal static string strTemerature {
            get {
                return ResourceManager.GetString("strTemerature", resourceCulture);
            }
        }
        
        internal static string strTempLv1FanspeedBtnDownTip {
            get {
                return ResourceManager.GetString("strTempLv1FanspeedBtnDownTip", resourceCulture);
            }
        }
        
        internal static string strTempLv1FanspeedBtnUpTip {
            get {
                return ResourceManager.GetString("strTempLv1FanspeedBtnUpTip", resourceCulture);
            }
        }
        
        internal static string strTempLv2FanspeedBtnDownTip {
            get {
                return ResourceManager.GetString("strTempLv2FanspeedBtnDownTip", resourceCulture);
            }
        }
        
        internal static string strTempLv2FanspeedBtnUpTip {
            get {
                return ResourceManager.GetString("strTempLv2FanspeedBtnUpTip", resourceCulture);
            }
        }
        
        internal static string strTempLv3FanspeedBtnDownTip {
            get {
                return ResourceManager.GetString("strTempLv3FanspeedBtnDownTip", resourceCulture);
            }
        }
        
        internal static string strTempLv3FanspeedBtnUpTip {
            get {
                return ResourceManager.GetString("strTempLv3FanspeedBtnUpTip", resourceCulture);
            }
        }
        
        internal static string strTempLv4FanspeedBtnDownTip {
            get {
                return ResourceManager.GetString("strTempLv4FanspeedBtnDownTip", resourceCulture);
            }
        }
        
        internal static string strTempLv4FanspeedBtnUpTip {
            get {
                return ResourceManager.GetString("strTempLv4FanspeedBtnUpTip", resourceCulture);
            }
        }
        
        internal static string strTempLv5FanspeedBtnDownTip {
            get {
                return ResourceManager.GetString("strTempLv5FanspeedBtnDownTip", resourceCulture);
            }
        }
        
        internal static string strTempLv5FanspeedBtnUpTip {
            get {
                return ResourceManager.GetString("strTempLv5FanspeedBtnUpTip", resourceCulture);
            }
        }
        
        internal static string strTitle {
            get {
                return ResourceManager.GetString("strTitle", resourceCulture);
            }
        }
        
        internal static string strTurboMode {
            get {
                return ResourceManager.GetString("strTurboMode", resourceCulture);
            }
        }
        
        internal static string strTurboModeHigh {
            get {
                return ResourceManager.GetString("strTurboModeHigh", resourceCulture);
            }
        }
        
        internal static string strTurboModeInfo {
            get {
                return ResourceManager.GetString("strTurboModeInfo", resourceCulture);
            }
        }
        
        internal static string strTurboModeLow {
            get {
                return ResourceManager.GetString("strTurboModeLow", resourceCulture);
            }
        }
        
        internal static string strTurboModeMiddle {
            get {
                return ResourceManager.GetString("strTurboModeMiddle", resourceCulture);
            }
        }
        
        internal static string strTypehere {
            get {
                return ResourceManager.GetString("strTypehere", resourceCulture);
            }
        }
        
        internal static string strUp {
            get {
                return ResourceManager.GetString("strUp", resourceCulture);
            }
        }
        
        internal static string strUSBCharge {
            get {
                return ResourceManager.GetString("strUSBCharge", resourceCulture);
            }
        }
        
        internal static string strUSBChargeInfo {
            get {
                return ResourceManager.GetString("strUSBChargeInfo", resourceCulture);
            }
        }
        
        internal static string strUserMode {
            get {
                return ResourceManager.GetString("strUserMode", resourceCulture);
            }
        }
        
        internal static string strVbiosVersion {
            get {
                return ResourceManager.GetString("strVbiosVersion", resourceCulture);
            }
        }
        
        internal static string strVersion {
            get {
                return ResourceManager.GetString("strVersion", resourceCulture);
            }
        }
        
        internal static string strVideoMode {
            get {
                return ResourceManager.GetString("strVideoMode", resourceCulture);
            }
        }
        
        internal static string strView {
            get {
                return ResourceManager.GetString("strView", resourceCulture);
            }
        }
        
        internal static string strWave {
            get {
                return ResourceManager.GetString("strWave", resourceCulture);
            }
        }
        
        internal static string strWelcomeMode {
            get {
                return ResourceManager.GetString("strWelcomeMode", resourceCulture);
            }
        }
        
        internal static string strWinKey {
            get {
                return ResourceManager.GetString("strWinKey", resourceCulture);
            }
        }
        
        internal static string strWinKeyInfo {
            get {
                return ResourceManager.GetString("strWinKeyInfo", resourceCulture);
            }
        }
        
        internal static string strYes {
            get {
                return ResourceManager.GetString("strYes", resourceCulture);
            }
        }
        
        internal static string Themes_Blue {
            get {
                return ResourceManager.GetString("Themes_Blue", resourceCulture);
            }
        }
        
        internal static string Themes_Red {
            get {
                return ResourceManager.GetString("Themes_Red", resourceCulture);
            }
        }
    }
}
