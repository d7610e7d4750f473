/*
 * Holds keyboard lighting data and publishes keyboard commands over MQTT. MyKeyBoard carries state
 * such as light level, speed, mode, effect and a color block whose ColorBuffer is a list of RGB_S
 * entries. RGBKB_Color is a struct form of the same color data that its constructor pre-fills.
 * MyKeyBoardCmd keeps command names as string constants, and its shared instance from
 * CreateInstance must get InitCmd before it can publish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UWP_Refactor.DataService;
using UWP_Refactor.Helpers;

namespace UWP_Refactor.Models
{
    public class MyKeyBoard
	{
        public string MqttID;
        public string light = "4"; // keyboard light return FF
        public string speed = "0"; // keyboard speed return FF
        public string function;
        public string mode;
        public string effect;
        public string direction;
        public string nv_save;
        public color color;
        public int backgroundcolor;
        public string alphabet;
        public int solution;
        public int level;
        public int powerstatus;
        public int type;
    }

	public struct RGBKB_Color
	{
		public bool isCircular;
		public uint ColorBlocks;//LeftRightDivideIntoEightBlock
		public RGB_S[] ColorBuffer;
		/// <summary>
		/// Creates Length entries, each with ID equal to its index and R, G and B set to zero; for
		/// example, Length 8 gives IDs 0 to 7, all black.
		/// </summary>
		public RGBKB_Color(bool bCircular, UInt32 Length)
		{
			this.isCircular = bCircular;
			this.ColorBlocks = Length;
			this.ColorBuffer = new RGB_S[Length];
			for (UInt32 i = 0; i < Length; i++)
			{
				this.ColorBuffer[i] = new RGB_S();
				this.ColorBuffer[i].ID = i;
				this.ColorBuffer[i].R = 0;
				this.ColorBuffer[i].G = 0;
				this.ColorBuffer[i].B = 0;
			}
		}
	};

	/// <summary>
	/// Has the same shape as RGBKB_Color, but as a class with an int block count and no
	/// constructor, so ColorBuffer starts null.
	/// </summary>
	public class color
	{
		public bool isCircular;
		public int ColorBlocks;
		public RGB_S[] ColorBuffer;//array
	}

	public class RGB_S
	{
		public uint ID;//0-8
		public int R;
		public int G;
		public int B;
	};

	internal class EffectCmd
	{
		public RGBKB_Effect Effect;
		public List<RGBKB_Direction> DirectionList;
	}
	internal class MyKeyBoardCmd
	{
		public static string Init = "Init";
		public static string DeInit = "DeInit";
		public static string SetPower = "SetPower";
		public static string SetEffectALL = "SetEffectALL";
		public static string SetColor = "SetColor";
		public static string SetLightingLevel = "SetLightingLevel";
		private static string SetPowerSaving = "SetPowerSaving";
		private static string GetEffect = "GetEffect";
		private static string GetLightingLevel = "GetLightingLevel";
		private static string GetFirmwareVersion = "GetFirmwareVersion";
		public static string SaveLightingLevel = "SaveLightingLevel";
		private static MyKeyBoardCmd keyBoardInit = null;//初始为null
		/// <summary>
		/// Creates the instance on the first call and returns that same object on every later call.
		/// </summary>
		public static MyKeyBoardCmd CreateInstance()
		{
			if (keyBoardInit == null)
			{
				keyBoardInit = new MyKeyBoardCmd();
				return keyBoardInit;
			}
			else
			{
				return keyBoardInit;
			}
		}
		private string topic = null;
		private MQTTDatsService service = null;
		/// <summary>
		/// Keeps the service for later calls, takes the first topic that GetMQTT_Topics returns for
		/// keyboard/ctrl, and publishes an anonymous object whose single property Init holds
		/// "Init". First throws if no topic comes back.
		/// </summary>
		public void InitCmd(MQTTDatsService mqservice)
		{
			service = mqservice;
			string topic = service.GetMQTT_Topics("keyboard/ctrl").First();//从相应Topic获得返回信息
			service.PublishTopic(topic, new { Init }, true);
		}
	}
}
