using System.Collections.Generic;
using UWP_Refactor.Models;

namespace GamingCenterU.Models
{
    /// <summary>
    /// The keyboard type that Keyboard/Status last reported (empty until then) and the effects the
    /// lighting page offers. The lighting rows hold 16 effects, Single to Alphabet; Flash and Mix
    /// are the welcome effects. Wave runs in the four directions, Reactive and Ripple on a key
    /// press; the others have no direction.
    /// </summary>
    public class MyKeyboardTypeInfo
    {
        public static MyKeyboardTypeInfo CreateInstance { get; } = new MyKeyboardTypeInfo();

        private string _KeyboardType = string.Empty;

        private MyKeyboardTypeInfo()
        {
        }

        public string GetKeyboardType()
        {
            return _KeyboardType;
        }

        public void SetKeyboardInfoType(string keyboardType)
        {
            _KeyboardType = keyboardType;
        }

        public List<RGBKB_Effect> GetEffectList()
        {
            return new List<RGBKB_Effect>
            {
                RGBKB_Effect.Single, RGBKB_Effect.Breathing, RGBKB_Effect.Wave, RGBKB_Effect.Reactive,
                RGBKB_Effect.Rainbow, RGBKB_Effect.Ripple, RGBKB_Effect.Raindrop, RGBKB_Effect.Neon,
                RGBKB_Effect.Marquee, RGBKB_Effect.Stack, RGBKB_Effect.Impact, RGBKB_Effect.Spark,
                RGBKB_Effect.Aurora, RGBKB_Effect.Music, RGBKB_Effect.Gaming, RGBKB_Effect.Alphabet,
            };
        }

        public List<RGBKB_Effect> GetWeclomeEffectList()
        {
            return new List<RGBKB_Effect> { RGBKB_Effect.Flash, RGBKB_Effect.Mix };
        }

        internal List<EffectCmd> Get_EffectDirectionList()
        {
            return new List<EffectCmd>
            {
                new EffectCmd { Effect = RGBKB_Effect.Wave, DirectionList = new List<RGBKB_Direction> { RGBKB_Direction.RightLeft, RGBKB_Direction.LeftRight, RGBKB_Direction.DownUp, RGBKB_Direction.UpDown } },
                new EffectCmd { Effect = RGBKB_Effect.Reactive, DirectionList = new List<RGBKB_Direction> { RGBKB_Direction.OnKeyPressed } },
                new EffectCmd { Effect = RGBKB_Effect.Ripple, DirectionList = new List<RGBKB_Direction> { RGBKB_Direction.OnKeyPressed } },
            };
        }
    }
}
