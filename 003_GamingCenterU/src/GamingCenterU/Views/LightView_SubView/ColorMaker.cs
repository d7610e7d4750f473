/*
 * Supplies the seven-entry colour palettes that the lighting views show for each effect, chosen by
 * project ID and by the keyboard type that MyKeyboardTypeInfo reports as a string. The constructor
 * stores the project and fills the default palette once. GetColorList and the fallbacks in
 * GetMainGearColorList and GetLORRITORColorList hand out that stored list, while the other getters
 * build a new list on every call. A four-zone keyboard is recognised only when the reported string
 * exactly equals the name of RGBKB_Type.FourZone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Controls;
using UWP_Refactor.ViewModels;
using UWP_Refactor.Models;
using GamingCenterU.Models;

namespace GamingCenterU.Views.LightView_SubView
{
    class ColorMaker
    {
        /// <summary>
        /// Projects that get an all-cyan default palette, but only on a four-zone keyboard;
        /// DefaultEffectByCustom keeps the same list for its effect choice.
        /// </summary>
        List<ProjectID> BlueCustomerColor = new List<ProjectID> { ProjectID.GK5CN_X, ProjectID.GK5CP_4X_5X_6X };
        /// <summary>
        /// Obtained once per ColorMaker from CreateInstance; its keyboard type is queried by the
        /// constructor and again on each call to a getter that branches on keyboard type.
        /// </summary>
        MyKeyboardTypeInfo keyboardTypeInfo = MyKeyboardTypeInfo.CreateInstance;
        ProjectID _ProjectID = ProjectID.None;
        /// <summary>
        /// Replaced, not mutated, by SetDefaultColor; GetColorList returns this same instance, so a
        /// caller that edits the returned list changes what later calls see.
        /// </summary>
        List<System.Windows.Media.Color> _DefaultColorList = new List<System.Windows.Media.Color>();

        public ColorMaker(ProjectID projectID)
        {
            this._ProjectID = projectID;
            // Runs once here, so the default palette reflects the keyboard type at construction; a
            // later change of type is seen by GetLORRITORColorList and GetLightMasterColorList but
            // not by GetColorList.
            SetDefaultColor();
        }

        private void SetDefaultColor()
        {
            // Both conditions must hold: a blue-customer project on a keyboard of another type
            // falls to the spectrum below, e.g. GK5CN_X on a non-four-zone keyboard gets red
            // through violet.
            if ((keyboardTypeInfo.GetKeyboardType().Equals(RGBKB_Type.FourZone.ToString())) && BlueCustomerColor.Contains(_ProjectID))
            {
                _DefaultColorList = new List<System.Windows.Media.Color>
                                          {Color.FromArgb(255, 0, 255, 255),
                                           Color.FromArgb(255, 0, 255, 255),
                                           Color.FromArgb(255, 0, 255, 255),
                                           Color.FromArgb(255, 0, 255, 255),
                                           Color.FromArgb(255, 0, 255, 255),
                                           Color.FromArgb(255, 0, 255, 255),
                                           Color.FromArgb(255, 0, 255, 255)};
            }
            else
            {
                // Red, orange, yellow, green, blue, cyan, violet; the same order as the
                // non-GK5CP_4X_5X_6X branch of GetSOLRELOR_PRIDARAColorList.
                _DefaultColorList = new List<System.Windows.Media.Color>
                                          {Color.FromArgb(255, 255, 0, 0),
                                           Color.FromArgb(255, 255, 165, 0),
                                           Color.FromArgb(255, 255, 255, 0),
                                           Color.FromArgb(255, 0, 255, 0),
                                           Color.FromArgb(255, 0, 0, 255),
                                           Color.FromArgb(255, 0, 255, 255),
                                           Color.FromArgb(255, 139, 0, 255)};
            }
        }
        public List<System.Windows.Media.Color> GetColorList()
        {
            return _DefaultColorList;
        }
        
        /// <summary>
        /// Only GK5CP_4X_5X_6X on a four-zone keyboard gets all red; every other case returns the
        /// stored default list, which for GK5CN_X on four-zone is all cyan.
        /// </summary>
        public List<System.Windows.Media.Color> GetMainGearColorList()
        {
            if ((_ProjectID == ProjectID.GK5CP_4X_5X_6X))
            {
                if (keyboardTypeInfo.GetKeyboardType().Equals(RGBKB_Type.FourZone.ToString()))
                {
                    List<System.Windows.Media.Color> colorMaperc = new List<Color>  {Color.FromArgb(255, 255, 0, 0),
                                                Color.FromArgb(255, 255, 0, 0),
                                                Color.FromArgb(255, 255, 0, 0),
                                                Color.FromArgb(255, 255, 0, 0),
                                                Color.FromArgb(255, 255, 0, 0),
                                                Color.FromArgb(255, 255, 0, 0),
                                                Color.FromArgb(255, 255, 0, 0)};
                    return colorMaperc;
                }
                else
                    return _DefaultColorList;
            }
            else
            {
                return _DefaultColorList;
            }
        }

        /// <summary>
        /// Branches on the ProjId argument, not the project given to the constructor;
        /// GK5CP_4X_5X_6X gets seven whites, any other value, None included, gets the spectrum.
        /// </summary>
        public List<System.Windows.Media.Color> GetSOLRELOR_PRIDARAColorList(ProjectID ProjId)
        {
            if (ProjId == ProjectID.GK5CP_4X_5X_6X)
            {
                List<System.Windows.Media.Color> colorMaperc = new List<Color>  {Color.FromArgb(255, 255, 255, 255),
                                                Color.FromArgb(255, 255, 255, 255),
                                                Color.FromArgb(255, 255, 255, 255),
                                                Color.FromArgb(255, 255, 255, 255),
                                                Color.FromArgb(255, 255, 255, 255),
                                                Color.FromArgb(255, 255, 255, 255),
                                                Color.FromArgb(255, 255, 255, 255)};

                return colorMaperc;
            }
            else
            {
                List<System.Windows.Media.Color> colorMaperc = new List<Color>  {Color.FromArgb(255, 255, 0, 0),
                                            Color.FromArgb(255, 255, 165, 0),
                                            Color.FromArgb(255, 255, 255, 0),
                                            Color.FromArgb(255, 0, 255, 0),
                                            Color.FromArgb(255, 0, 0, 255),
                                            Color.FromArgb(255, 0, 255, 255),
                                            Color.FromArgb(255, 139, 0, 255)};

                return colorMaperc;
            }
        }

        /// <summary>
        /// Ignores the project: four-zone keyboards get seven reds, others get the stored default,
        /// which is the spectrum unless the keyboard type changed since construction.
        /// </summary>
        public List<System.Windows.Media.Color> GetLORRITORColorList()
        {
            if (keyboardTypeInfo.GetKeyboardType().Equals(RGBKB_Type.FourZone.ToString()))
            {
                List<System.Windows.Media.Color> colorMaperc = new List<Color>  {Color.FromArgb(255, 255, 0, 0),
                                                Color.FromArgb(255, 255, 0, 0),
                                                Color.FromArgb(255, 255, 0, 0),
                                                Color.FromArgb(255, 255, 0, 0),
                                                Color.FromArgb(255, 255, 0, 0),
                                                Color.FromArgb(255, 255, 0, 0),
                                                Color.FromArgb(255, 255, 0, 0)};
                return colorMaperc;
            }
            else
                return _DefaultColorList;
        }


        /// <summary>
        /// Ignores both the project and the stored default: four-zone keyboards get seven cyans,
        /// every other type gets seven reds, as a fresh list on each call.
        /// </summary>
        public List<System.Windows.Media.Color> GetLightMasterColorList()
        {
            if (keyboardTypeInfo.GetKeyboardType().Equals(RGBKB_Type.FourZone.ToString()))
            {
                List<System.Windows.Media.Color> colorMaperc = new List<Color>  {Color.FromArgb(255, 0, 255, 255),
                                                Color.FromArgb(255, 0, 255, 255),
                                                Color.FromArgb(255, 0, 255, 255),
                                                Color.FromArgb(255, 0, 255, 255),
                                                Color.FromArgb(255, 0, 255, 255),
                                                Color.FromArgb(255, 0, 255, 255),
                                                Color.FromArgb(255, 0, 255, 255)};
                return colorMaperc;
            }
            else
            {
                List<System.Windows.Media.Color> colorMaperc = new List<Color>  {Color.FromArgb(255, 255, 0, 0),
                                                Color.FromArgb(255, 255, 0, 0),
                                                Color.FromArgb(255, 255, 0, 0),
                                                Color.FromArgb(255, 255, 0, 0),
                                                Color.FromArgb(255, 255, 0, 0),
                                                Color.FromArgb(255, 255, 0, 0),
                                                Color.FromArgb(255, 255, 0, 0)};
                return colorMaperc;
            }
        }

        /// <summary>
        /// The repository names no Elsavia palette; it takes the seven-colour spectrum that
        /// GetSOLRELOR_PRIDARAColorList gives other projects.
        /// </summary>
        public List<System.Windows.Media.Color> GetElsaViaColorList()
        {
            // ProjectID.None is not GK5CP_4X_5X_6X, so the spectrum branch is taken and a new list
            // comes back on each call.
            return GetSOLRELOR_PRIDARAColorList(ProjectID.None);
        }

        /// <summary>
        /// The repository names no ESI palette; it takes the same seven-colour spectrum.
        /// </summary>
        public List<System.Windows.Media.Color> GetESIColorList()
        {
            // Same None argument, so ESI and Elsavia callers receive equal but separate lists.
            return GetSOLRELOR_PRIDARAColorList(ProjectID.None);
        }
    }
}
