/*
 * Manages the hero models. Parse reads the default hero name and builds a ClientSData value for
 * the current hero, whose stored name is looked up in the hero dictionary by currentHero. Other
 * methods map levels to palette colors in ten-level bands. The rest sum the values and durations
 * of every hero sharing a given skill or boost, then format the results into localized templates.
 */
using Enum_Skills = MiroLor.Blitz.Enum_Skills;
using Enum_Boosts = MiroLor.Blitz.Enum_Boosts;
namespace MiroLor.BattleTime
{
    using static MiroLor;
    using UnityEngine;

    public class ModelHost_Heroes : ModelHost<ModelHost_Heroes, ModelItem_Hero>
    {
        private string _defaultHeroName;
        public ClientSData ssdCurrentHeroName;

        protected override void Parse(JSONObject jo)
        {
            base.Parse(jo);
            this._defaultHeroName = jo["DefaultHeroName"].str;
            // The key is "Heroes." plus the enum name, i.e. "Heroes.CurrentHeroName", and the name
            // from the JSON is passed as the default.
            this.ssdCurrentHeroName = new ClientSData(this, "Heroes." + Prefs.CurrentHeroName.ToString(), this._defaultHeroName);
        }

        public ModelItem_Hero currentHero
        {
            get
            {
                // Returns null when the stored name matches no loaded hero.
                if (this._dictionary.ContainsKey(this.ssdCurrentHeroName.value))
                {
                    return this._dictionary[this.ssdCurrentHeroName.value];
                }
                return null;
            }
        }

        public Color32 GetLevelColor(int level)
        {
            // Example: level 45 fails the checks for 70, 60 and 50 and returns CC4; a negative
            // level falls through to white.
            if (level >= 70)
            {
                return ShadowPalette.CC7;
            }
            if (level >= 60)
            {
                return ShadowPalette.CC6;
            }
            if (level >= 50)
            {
                return ShadowPalette.CC5;
            }
            if (level >= 40)
            {
                return ShadowPalette.CC4;
            }
            if (level >= 30)
            {
                return ShadowPalette.CC3;
            }
            if (level >= 20)
            {
                return ShadowPalette.CC2;
            }
            if (level >= 10)
            {
                return ShadowPalette.CC1;
            }
            if (level >= 0)
            {
                return ShadowPalette.CC0;
            }
            return ShadowPalette.White;
        }

        public string GetSkillHeader(Enum_Skills skill)
        {
            return Local.Get("Skill_Header_" + skill.ToString());
        }

        public string GetSkillParams(Enum_Skills skill)
        {
            // The bonus shown is the summed value minus 1, e.g. a sum of 1.25 shows 0.25; with no
            // matching hero the sum is 0, giving -1.
            float bonus = this.GetSkillValue(skill) - 1f;
            // The template gets the skill as {0} and the bonus as {1}.
            return string.Format(Local.Get("Skill_Params"), skill, bonus);
        }

        public float GetSkillValue(Enum_Skills skill)
        {
            float value = 0f;
            // Adds every matching hero's current value, so two heroes with the same skill stack.
            foreach (ModelItem_Hero hero in base.valueCollection)
            {
                if (hero.skill == skill)
                {
                    value += hero.skillCurrValue;
                }
            }
            return value;
        }

        public string GetBoostHeader(Enum_Boosts boost)
        {
            return Local.Get("Boost_Header_" + boost.ToString());
        }

        public string GetBoostParams(Enum_Boosts boost)
        {
            float bonus = this.GetBoostValue(boost) - 1f;
            float duration = this.GetBoostDuration(boost);
            // The template gets the boost name as {0}, the bonus as {1} and the summed duration as
            // {2}.
            return string.Format(Local.Get("Boost_Params"), boost.ToString(), bonus, duration);
        }

        public float GetBoostValue(Enum_Boosts boost)
        {
            float value = 0f;
            foreach (ModelItem_Hero hero in base.valueCollection)
            {
                if (hero.boost == boost)
                {
                    value += hero.boostCurrValue;
                }
            }
            return value;
        }

        public float GetBoostDuration(Enum_Boosts boost)
        {
            float duration = 0f;
            foreach (ModelItem_Hero hero in base.valueCollection)
            {
                if (hero.boost == boost)
                {
                    duration += hero.boostCurrDuration;
                }
            }
            return duration;
        }

        public enum Prefs
        {
            CurrentHeroName
        }
    }
}
