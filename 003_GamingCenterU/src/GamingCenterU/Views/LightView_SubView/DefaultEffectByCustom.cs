/*
 * Picks the name of the default lighting effect, "Wave", "Rainbow" or "Single", from a
 * LightViewModel's project ID and feature flags. The constructor runs one rule set, four-zone or
 * second ME-zone, and the result is read afterwards through GetEffectString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UWP_Refactor.Models;
using UWP_Refactor.ViewModels;

namespace GamingCenterU.Views.LightView_SubView
{
    class DefaultEffectByCustom
    {
        List<ProjectID> BlueCustomerColor = new List<ProjectID> { ProjectID.GK5CN_X, ProjectID.GK5CP_4X_5X_6X };
        /// <summary>
        /// Stays "Rainbow" when the view model reports neither four-zone nor second ME-zone
        /// support, since the constructor then runs no rules.
        /// </summary>
        string _effectString = "Rainbow";

        public DefaultEffectByCustom(UWP_Refactor.ViewModels.LightViewModel lighviewmodel)
        {
            // Four-zone support is tested first, so a model reporting both types uses the
            // four-zone rules.
            if (lighviewmodel.Keyboard_FourZone_TypeSupport)
                FourZone_CustomerRules(lighviewmodel);
            else if (lighviewmodel.Keyboard_MEZone_2nd_TypeSupport)
                _2ND_CustomerRules(lighviewmodel);
        }

        /// <summary>
        /// Later checks overwrite earlier ones, so the order sets precedence. LORRITOR beats
        /// SOLRELOR_PRIDARA, which beats LightMaster, which beats the project list.
        /// </summary>
        private void FourZone_CustomerRules(LightViewModel lighviewmodel)
        {
            if (BlueCustomerColor.Contains(lighviewmodel.NBProjectID))
                _effectString = "Wave";
            else
                _effectString = "Rainbow";
            if (lighviewmodel.LightMasterSupport)
                _effectString = "Wave";
            if (lighviewmodel.SOLRELOR_PRIDARASupport)
            {
                // Example: GK5CN_X with SOLRELOR_PRIDARA support first gets "Wave", then "Rainbow"
                // here, unless LORRITOR support below sets "Wave" again.
                if (lighviewmodel.NBProjectID == UWP_Refactor.Models.ProjectID.GK5CP_4X_5X_6X)
                    _effectString = "Single";
                else
                    _effectString = "Rainbow";
            }

            if (lighviewmodel.LORRITORSupport)
            {
                _effectString = "Wave";
            }
        }

        /// <summary>
        /// Same precedence as the four-zone rules, minus the LORRITOR step.
        /// </summary>
        private void _2ND_CustomerRules(LightViewModel lighviewmodel)
        {
            if (BlueCustomerColor.Contains(lighviewmodel.NBProjectID))
                _effectString = "Wave";
            else
                _effectString = "Rainbow";
            if (lighviewmodel.LightMasterSupport)
                _effectString = "Wave";
            if (lighviewmodel.SOLRELOR_PRIDARASupport)
            {
                if (lighviewmodel.NBProjectID == UWP_Refactor.Models.ProjectID.GK5CP_4X_5X_6X)
                    _effectString = "Single";
                else
                    _effectString = "Rainbow";
            }
        }

        public string GetEffectString()
        {
            return _effectString;
        }
    }
}
