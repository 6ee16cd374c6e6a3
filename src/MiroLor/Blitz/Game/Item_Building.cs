/*
 * Presents one map building. Init stores its LevelVO_Building, attaches six event handlers and
 * syncs once through OnChangeState, which keeps the population label, the bars and the
 * upgrade-ready particles in the owner's colour. Update starts and stops per-skill boost effects
 * from the current player's timers, and it emits periodic select and radius particles. The attack,
 * fight, select, shot and level events play the sounds and effects. Free must run after Init, with
 * the same info still stored, to detach the handlers.
 */
namespace MiroLor.Blitz.Game
{
    using UnityEngine;

    public class Item_Building : MonoBehaviour
    {
        public UILabel labelPopulation;
        public UIProgressBar progressBarPopulation;
        public UIProgressBar progressBarUpgrade;
        public ParticleSystem particleSystemUpgradeReady;

        public ParticleSystem fxArmyArmorInc;
        public ParticleSystem fxArmyPowerInc;
        public ParticleSystem fxArmySpeedInc;
        public ParticleSystem fxBuildingArmorInc;
        public ParticleSystem fxBuildingPowerInc;
        public ParticleSystem fxBuildingSpeedInc;
        public ParticleSystem fxBuildingSelect;
        public ParticleSystem fxBuildingRadius;
        public ParticleSystem fxBuildingUpgrade;
        public ParticleSystem fxBuildingShot;

        public AudioClip acArmyCryNear1;
        public AudioClip acArmyCryNear2;
        public AudioClip acArmyCryNear3;
        public AudioClip acArmyCryMiddle1;
        public AudioClip acArmyCryMiddle2;
        public AudioClip acArmyCryMiddle3;
        public AudioClip acArmyCryFar1;
        public AudioClip acArmyCryFar2;
        public AudioClip acArmyCryFar3;
        public AudioClip acArmyFightNear1;
        public AudioClip acArmyFightNear2;
        public AudioClip acArmyFightNear3;
        public AudioClip acArmyFightMiddle1;
        public AudioClip acArmyFightMiddle2;
        public AudioClip acArmyFightMiddle3;
        public AudioClip acArmyFightFar1;
        public AudioClip acArmyFightFar2;
        public AudioClip acArmyFightFar3;

        public AudioClip acSelect;
        public AudioClip acUpgrade;

        // private
        private AudioClip _acCurrentCry1;
        private AudioClip _acCurrentCry2;
        private AudioClip _acCurrentCry3;
        private AudioClip _acCurrentFight1;
        private AudioClip _acCurrentFight2;
        private AudioClip _acCurrentFight3;

        // fx
        private float _timerSelectFX = 0;
        /// <summary>
        /// Accumulates frame time while the building has an effect cost; Update emits one radius
        /// particle for each 0.5 s.
        /// </summary>
        private float _timerEffectFX = 0;

        private LevelVO_Building _info;
        /// <summary>
        /// Indexed by (int)Enum_Skills. Init fills the six boost slots, and Update reads the slot
        /// for every value below Count.
        /// </summary>
        private ParticleSystem[] fxBoosts = new ParticleSystem[(int)Enum_Skills.Count];

        #region Parameters

        public string population
        {
            set { if (labelPopulation) labelPopulation.text = value; }
        }

        public float upgradeValue
        {
            set { if (progressBarUpgrade) progressBarUpgrade.value = value; }
        }

        public bool upgradeReady
        {
            set
            {
                if (particleSystemUpgradeReady)
                {
                    // Play and Stop are only called when the state actually changes, so setting
                    // the same value every frame doesn't restart the effect.
                    if (value && particleSystemUpgradeReady.isStopped) particleSystemUpgradeReady.Play();
                    if (!value && !particleSystemUpgradeReady.isStopped) particleSystemUpgradeReady.Stop();
                }
            }
        }

        #endregion
        #region Framework

        // *********************************************
        //   Функции класса MonoBehaviour, 3d окружение
        // *********************************************

        // Public

        public void Init(LevelVO_Building info)
        {
            _info = info;

            // The handlers are attached to this info's events; Free detaches them through _info,
            // so _info must not be replaced in between.
            _info.changedState.Listener += OnChangeState;
            _info.changedLevel.Listener += OnChangeLevel;
            _info.shot.Listener += OnShot;
            _info.select.Listener += OnSelect;
            _info.attack.Listener += OnAttack;
            _info.fight.Listener += OnFight;

            // Runs the state handler once, so the labels, bars and colours match the building
            // before any event arrives.
            OnChangeState(_info);

            fxBoosts[(int)Enum_Skills.ArmyArmor] = fxArmyArmorInc;
            fxBoosts[(int)Enum_Skills.ArmyPower] = fxArmyPowerInc;
            fxBoosts[(int)Enum_Skills.ArmySpeed] = fxArmySpeedInc;
            fxBoosts[(int)Enum_Skills.BuildingArmor] = fxBuildingArmorInc;
            fxBoosts[(int)Enum_Skills.BuildingPower] = fxBuildingPowerInc;
            fxBoosts[(int)Enum_Skills.BuildingSpeed] = fxBuildingSpeedInc;

            // Chooses the sound set by vertical position: y below -100 takes the Near clips, y
            // above 100 the Middle clips, and anything from -100 to 100 the Far clips.
            if (_info.position.y < -100f)
            {
                _acCurrentCry1 = acArmyCryNear1;
                _acCurrentCry2 = acArmyCryNear2;
                _acCurrentCry3 = acArmyCryNear3;
                _acCurrentFight1 = acArmyFightNear1;
                _acCurrentFight2 = acArmyFightNear2;
                _acCurrentFight3 = acArmyFightNear3;
            }
            else if (_info.position.y > 100f)
            {
                _acCurrentCry1 = acArmyCryMiddle1;
                _acCurrentCry2 = acArmyCryMiddle2;
                _acCurrentCry3 = acArmyCryMiddle3;
                _acCurrentFight1 = acArmyFightMiddle1;
                _acCurrentFight2 = acArmyFightMiddle2;
                _acCurrentFight3 = acArmyFightMiddle3;
            }
            else
            {
                _acCurrentCry1 = acArmyCryFar1;
                _acCurrentCry2 = acArmyCryFar2;
                _acCurrentCry3 = acArmyCryFar3;
                _acCurrentFight1 = acArmyFightFar1;
                _acCurrentFight2 = acArmyFightFar2;
                _acCurrentFight3 = acArmyFightFar3;
            }

        }
        public void Free()
        {
            _info.changedState.Listener -= OnChangeState;
            _info.changedLevel.Listener -= OnChangeLevel;
            _info.shot.Listener -= OnShot;
            _info.select.Listener -= OnSelect;
            _info.attack.Listener -= OnAttack;
            _info.fight.Listener -= OnFight;
        }

        protected void Update()
        {
            if (_info != null)
            {
                var p = _info.currentPlayer;
                for (Enum_Skills i = Enum_Skills.ArmyArmor; i < Enum_Skills.Count; i++)
                {
                    var index = (int)i;
                    // A timer above zero starts that skill's effect and a timer below zero stops
                    // it; at exactly zero the effect is left as it is.
                    if (p.boostTimers[index] > 0 && !fxBoosts[index].isPlaying) fxBoosts[index].Play();
                    if (p.boostTimers[index] < 0 && fxBoosts[index].isPlaying) fxBoosts[index].Stop();
                }

                if (_info.Selected && fxBuildingSelect)
                {
                    _timerSelectFX += Time.deltaTime;
                    // The period is subtracted rather than zeroed to keep the cadence: a 0.3 s
                    // frame emits once and carries 0.05 s into the next period. While the building
                    // is unselected, the timer keeps its remainder.
                    if (_timerSelectFX > 0.25f)
                    {
                        _timerSelectFX -= 0.25f;
                        fxBuildingSelect.transform.localPosition = _info.position;
                        fxBuildingSelect.Emit(1);
                    }
                }
                if (_info.curCostEffect > 0 && fxBuildingRadius)
                {
                    _timerEffectFX += Time.deltaTime;
                    if (_timerEffectFX > 0.5f)
                    {
                        _timerEffectFX -= 0.5f;
                        fxBuildingRadius.transform.localPosition = _info.position;
                        // Size scales with the effect radius, so a radius of 4 gives a start size
                        // of 10.
                        fxBuildingRadius.startSize = 2.5f * _info.CurrentRadiusEffect;
                        fxBuildingRadius.startColor = LevelVO_Player.Color32Values[_info.playerID];
                        fxBuildingRadius.Emit(1);
                    }
                }
            }
        }

        #endregion
        #region Private

        // Обработка событий

        private void OnAttack()
        {
            // Plays nothing unless all three cry clips of the chosen distance set are assigned.
            if (_acCurrentCry1 == null || _acCurrentCry2 == null || _acCurrentCry3 == null) return;

            var r = ShadowMath.RandomValue(3);
            // Results 0, 1 and 2 pick the first, second or third clip, and any other value plays
            // nothing. The last argument is x / 350 clamped to -1..1, so x = 175 gives 0.5 and x =
            // -700 gives -1.
            switch (r)
            {
                case 0:
                    ShadowTools.PlayAudioClip(_acCurrentCry1, 1, Mathf.Clamp(_info.position.x / 350f, -1f, 1f));
                    break;
                case 1:
                    ShadowTools.PlayAudioClip(_acCurrentCry2, 1, Mathf.Clamp(_info.position.x / 350f, -1f, 1f));
                    break;
                case 2:
                    ShadowTools.PlayAudioClip(_acCurrentCry3, 1, Mathf.Clamp(_info.position.x / 350f, -1f, 1f));
                    break;

            }
        }
        private void OnFight()
        {
            // Same choice and position value as OnAttack, using the fight clips.
            if (_acCurrentFight1 == null || _acCurrentFight2 == null || _acCurrentFight3 == null) return;

            var r = ShadowMath.RandomValue(3);
            switch (r)
            {
                case 0:
                    ShadowTools.PlayAudioClip(_acCurrentFight1, 1, Mathf.Clamp(_info.position.x / 350f, -1f, 1f));
                    break;
                case 1:
                    ShadowTools.PlayAudioClip(_acCurrentFight2, 1, Mathf.Clamp(_info.position.x / 350f, -1f, 1f));
                    break;
                case 2:
                    ShadowTools.PlayAudioClip(_acCurrentFight3, 1, Mathf.Clamp(_info.position.x / 350f, -1f, 1f));
                    break;

            }
        }
        private void OnSelect()
        {
            if(acSelect)
            {
                ShadowTools.PlayAudioClip(acSelect);
            }
        }
        private void OnShot(Vector2 target)
        {
            // A shot that arrives while the effect is still playing gets no new effect. Otherwise
            // the effect is moved to the target position and played.
            if (fxBuildingShot && !fxBuildingShot.isPlaying)
            {
                fxBuildingShot.transform.position = target;
                fxBuildingShot.Play();
            }
        }
        private void OnChangeLevel(LevelVO_Building building)
        {
            if (acUpgrade)
            {
                ShadowTools.PlayAudioClip(acUpgrade);
            }
            if(fxBuildingUpgrade)
            {
                fxBuildingUpgrade.Play();
            }
        }
        private void OnChangeState(LevelVO_Building building)
        {
            if (particleSystemUpgradeReady)
            {
                // Tints the upgrade-ready particles with the owner's colour, looked up by
                // playerID.
                particleSystemUpgradeReady.startColor = LevelVO_Player.ColorValues[building.playerID];
            }
            // The population label is written only when the upgrade-ready particles also exist.
            if (labelPopulation && particleSystemUpgradeReady)
            {
                int m = (int)building.limPopulation;
                int p = (int)building.currentPopulation;
                int q = (int)building.maxPopulation;
                // d raises the threshold by one when the building speed is zero or below.
                int d = building.curBuildingSpeed > 0 ? 0 : 1;

                labelPopulation.text = p.ToString();
                // Ready requires that the limit differs from the maximum, that population reaches
                // maximum plus d, and that the owner isn't player 0. With maxPopulation 20, speed
                // 0 needs 21 and speed 5 needs 20.
                upgradeReady = m != q && p >= (q + d) && building.playerID != 0;
            }
            if (progressBarPopulation)
            {
                // Fill is current population over maximum population, so 15 of 20 gives 0.75.
                progressBarPopulation.value = building.currentPopulation / building.maxPopulation;
                progressBarPopulation.foregroundWidget.color = LevelVO_Player.ColorValues[building.playerID];
            }
            if (progressBarUpgrade)
            {
                // From level 5 on the upgrade bar is shown full instead of tracking
                // progressUpgradeValue.
                if (building.level < 5)
                    progressBarUpgrade.value = building.progressUpgradeValue;
                else
                    progressBarUpgrade.value = 1.0f;

                progressBarUpgrade.foregroundWidget.color = LevelVO_Player.ColorValues[building.playerID];
            }
        }

        #endregion
    }
}
