/*
 * Turns monitoring messages into view-model property updates for the system page. DataChange takes
 * a topic and an untyped payload and queues a Background-priority dispatcher job that picks one
 * branch by substring match on the topic. That branch copies fields into bound properties, adding
 * units and toggling warning visibility. Right after queuing the job, DataChange also passes
 * topics that mention System or Setting to SystemDataChange subscribers.
 */
using System;
using System.Text;
using System.Windows.Controls;
using System.Windows;
using System.Linq;
using Timer = System.Windows.Threading.DispatcherTimer;
using UWP_Refactor.Models;
using UWP_Refactor.ViewModels;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using System.Windows.Threading;

namespace UWP_Refactor.ViewModels
{
    public partial class SystemViewModel : ViewModelBase
    {
        /// <summary>
        /// The payload is read through dynamic binding, so each field name and access style (member
        /// or indexer) must match what the sender supplies for that topic, or binding fails at run
        /// time.
        /// </summary>
        private async void DataChange(object topic, object payload)
        {
            try
            {
                dynamic data = payload;
                // BeginInvoke only queues the lambda, so the surrounding try/catch covers queuing
                // and forwarding but not exceptions thrown later inside the lambda on the
                // dispatcher thread. When dispatcher is null, no properties change but forwarding
                // below still runs.
                dispatcher?.BeginInvoke(new Action(() =>
                {
                    // Branches are tested in order and the first substring match wins, so a topic
                    // matching several keys updates only the earliest one.
                    if (topic.ToString().Contains("CpuInfo"))
                    {
                        CpuUsage = data.CpuUsage;
                        CpuTemperature = data["CpuTemperature"];
                        if (Convert.ToDouble(CpuTemperature) > 90)
                        {
                            CpuErrormessage = rem.GetString("strabnormalCPUTemp");
                            CPUErrorVisibility = true;
                        }
                        else
                        {
                            CpuErrormessage = "";
                            CPUErrorVisibility = false;

                        }
                    }
                    else if (topic.ToString().Contains("MemoryInfo"))
                    {
                        Memory = data["MemoryUsage"];
                    }
                    else if (topic.ToString().Contains("GpuInfo"))
                    {
                        GpuUsage = data["GpuUsage"];
                        GpuTemperature = data["GpuTemperature"];
                        // Units are appended as text, so a payload value of 1500 displays as "1500
                        // MHz".
                        GpuCoreFreq = data["GpuCoreFreq"] + " MHz";
                        GpuMemFreq = data["GpuMemFreq"] + " MHz";
                        GpuPState = data["GpuPState"];
                        if (Convert.ToDouble(GpuTemperature) > 90)
                        {
                            GpuErrormessage = rem.GetString("strabnormalGPUTemp");
                            GPUErrorVisibility = true;
                        }
                        else
                        {
                            GpuErrormessage = "";
                            GPUErrorVisibility = false;
                        }
                    }
                    else if (topic.ToString().Contains("NetworkInfo"))
                    {
                        NetworkDownload = data["NetworkDownload"] + " Mbps";
                        NetworkUpload = data["NetworkUpload"] + " Mbps";
                    }
                    else if (topic.ToString().Contains("Setting/Status"))
                    {
                        PowerMode = data["Action"];
                    }
                    else if (topic.ToString().Contains("BatteryInfo"))
                    {
                        BatteryLifePercent = data.BatteryLifePercent + "%";
                        // The text "-1" for remaining battery life hides that field; any other
                        // value is formatted by HoursChangeFormat.
                        if (data.BatteryLifeRemaining == "-1")
                            BatteryLifeRemainingVisibility = false;
                        else
                        {
                            BatteryLifeRemainingVisibility = true;
                            BatteryLifeRemaining = HoursChangeFormat(data.BatteryLifeRemaining);
                        }
                        string status = data.BatteryAbnormal;
                        // The message is chosen for every status, including "0", before visibility
                        // is decided.
                        var message = BatteryErrorMessageSelected(status);
                        BatteryErrorMessage = message;
                        // Any status other than "0" shows the battery warning.
                        if (status != "0")
                        {
                            BatteryErrorVisibility = true;
                        }
                        else
                        {
                            BatteryErrorVisibility = false;
                        }
                    }
                    else if (topic.ToString().Contains("DiskInfo"))
                    {
                        // rem is null-checked here, so Hoursstr can be null and the power-on count
                        // then ends with a trailing space.
                        var Hoursstr = rem?.GetString("strDiskTimes");
                        // A drive's panel is shown unless its temperature field is the literal
                        // text "null".
                        if (data.SSD_One_Temperature != "null") SSD_One_Visible = true;
                        else SSD_One_Visible = false;
                        SSD_One_Model = data.SSD_One_Model;
                        // A temperature of 45 becomes "45 °C"; the text "null" becomes an empty
                        // string.
                        SSD_One_Temperature = data.SSD_One_Temperature != "null" ? data.SSD_One_Temperature + " °C" : "";
                        SSD_One_PowerOnCount = data.SSD_One_PowerOnCount != null ? data.SSD_One_PowerOnCount + " " + Hoursstr : "";
                        SSD_One_PowerOnHours = data.SSD_One_PowerOnHours != null ? TimeChangeFormat(data.SSD_One_PowerOnHours) : "";
                        SSD_One_Interface = data.SSD_One_Interface != null ? data.SSD_One_Interface : "";
                        if (data.SSD_Two_Temperature != "null") SSD_Two_Visible = true;
                        else SSD_Two_Visible = false;
                        SSD_Two_Model = data.SSD_Two_Model;
                        SSD_Two_Temperature = data.SSD_Two_Temperature != null ? data.SSD_Two_Temperature + " °C" : "";
                        SSD_Two_PowerOnCount = data.SSD_Two_PowerOnCount != null ? data.SSD_Two_PowerOnCount + " " + Hoursstr : "";
                        SSD_Two_PowerOnHours = data.SSD_Two_PowerOnHours != null ? TimeChangeFormat(data.SSD_Two_PowerOnHours) : "";
                        SSD_Two_Interface = data.SSD_Two_Interface != null ? data.SSD_Two_Interface : "";
                        if (data.HDDTemperature != "null") HDD_Visible = true;
                        else HDD_Visible = false;
                        // HDD fields compare against the text "null", while the interface compares
                        // against a null reference.
                        HDDTemperature = data.HDDTemperature != "null" ? data.HDDTemperature + " °C" : "";
                        HDDPowerOnCount = data.HDDPowerOnCount != "null" ? data.HDDPowerOnCount + " " + Hoursstr : "";
                        HDDPowerOnHours = data.HDDPowerOnHours != "null" ? TimeChangeFormat(data.HDDPowerOnHours) : "";
                        HDDInterface = data.HDDInterface != null ? data.HDDInterface : "";
                    }
                    else if (topic.ToString().Contains("IPAdress"))
                    {
                        IPAdress = data["LocalIP"];
                    }
                    else if (topic.ToString().Contains("FanErrorInfo"))
                    {
                        string status = data["FanErrorStatus"];
                        // Only the exact status "1" shows the fan warning; every other value hides
                        // it.
                        FanErrorVisibility = status == "1";
                    }
                }), DispatcherPriority.Background);
                // This runs as soon as the dispatcher job is queued, so subscribers may receive
                // the data before the bound properties change.
                if (SystemDataChange != null)
                {
                    // "Setting/Status" matches both rules: it updates PowerMode through the
                    // dispatcher and is also forwarded here.
                    if (topic.ToString().Contains("System") || topic.ToString().Contains("Setting"))
                    {
                        SystemDataChange(topic.ToString(), data);
                    }
                }
            }
            catch (Exception)
            {

            }

        }
    }
}
