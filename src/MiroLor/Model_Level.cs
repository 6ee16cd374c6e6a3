/*
 * Runs one battle as shared state stepped once per frame. Load resets every list, builds nodes,
 * buildings, two-way edges and decors from the mission's map, and leaves the battle paused. Each
 * unpaused Update counts down boosts, then steps every building (growth, upgrade, shots) and every
 * army, whose arrival becomes a reinforcement, a fight or a capture. It then updates decors, lets
 * the AI sides act, and refreshes sprites, totals and draw order before testing for the end.
 * Within this class, armies are created only by Attack, which the AI also uses. players is indexed
 * by playerID, and Count tallies every kill, loss, upgrade and capture into its counters.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LorvoTix.BattleTime.Gameplay;
using MiroLor.BattleTime.Gameplay;
using MiroLor.Blitz.MapMaker;

namespace MiroLor
{
    /// <summary>
    /// The battle of both editions (the PixelArt one names it Model_LevelHost): buildings on the
    /// map's nodes grow and upgrade by the balance tables, armies walk the map's routes and fight
    /// at their target, cannons and outposts shoot in their radius, the AI sides play by the
    /// tables' ratings. Won when no opponent holds a building, lost when the human side holds none.
    /// </summary>
    public class Model_Level
    {
        /// <summary>
        /// The shared battle comes from Model_LevelHost.instance, because this class's own
        /// constructor is protected.
        /// </summary>
        public static Model_Level instance { get { return Model_LevelHost.instance; } }

        /// <summary>
        /// Units a building grows per second at speed 1, an army walks per second at speed 1, and
        /// the distance within which a point picks a building.
        /// </summary>
        public const float growthRate = 1f, marchRate = 50f, pickRadius = 64f;
        /// <summary>
        /// Load uses this count to pick a shipped map when the mission's own map is missing.
        /// </summary>
        public const int mapCount = 5;

        public readonly Signal levelLoaded = new Signal();
        public readonly Signal levelPassed = new Signal();
        public readonly Signal levelFailed = new Signal();
        public readonly Signal levelPlayed = new Signal();
        /// <summary>
        /// attkBuilding carries the sending side and the target, and fires only when an army leaves
        /// for another side's building. lostBuilding carries the former owner and grabBuilding the
        /// new one; Capture fires both after the building has changed hands.
        /// </summary>
        public readonly Signal<int, LevelVO_Building> attkBuilding = new Signal<int, LevelVO_Building>();
        public readonly Signal<int, LevelVO_Building> lostBuilding = new Signal<int, LevelVO_Building>();
        public readonly Signal<int, LevelVO_Building> grabBuilding = new Signal<int, LevelVO_Building>();

        public ModelItem_Mission mission { get; private set; }
        public ModelItem_Mission.Difficulty difficulty;
        /// <summary>
        /// Load sets this again, so Update does nothing after a load until something else clears
        /// it.
        /// </summary>
        public bool battleIsPaused = true;
        public bool battleIsOver { get; private set; }
        /// <summary>
        /// Seconds of unpaused battle; it also drives the army walk animation in UpdateViews.
        /// </summary>
        public float levelTime;
        /// <summary>
        /// Load resets this to 1; Update tests for the end only while it is above 0.
        /// </summary>
        public int humanID = 1;
        /// <summary>
        /// Empty until Load makes five sides; the index is the playerID, and 0 is neutral.
        /// </summary>
        public LevelVO_Player[] players = new LevelVO_Player[0];

        public List<LevelVO_Node> listOfNodes = new List<LevelVO_Node>();
        public List<LevelVO_Building> listOfBuildings = new List<LevelVO_Building>();
        public List<LevelVO_Army> listOfArmies = new List<LevelVO_Army>();
        public List<LevelVO_Decor> listOfDecors = new List<LevelVO_Decor>();
        /// <summary>
        /// Kept in step with each building's Selected flag by AddSelectedBuilding,
        /// RemoveSelectedBuilding and ClearSelectedBuildings.
        /// </summary>
        public List<LevelVO_Building> listOfSelectedBuildings = new List<LevelVO_Building>();
        /// <summary>
        /// Buildings, armies and decors, back (high y) to front, rebuilt every step.
        /// </summary>
        public Model_LevelItem[] listOfSortedObjects;

        /// <summary>
        /// Where and how loud the fighting is: mean y and x of the marching units, and their number
        /// over 50 (0 to 1).
        /// </summary>
        public float distanceFactor, panFactor, volumeFactor;

        /// <summary>
        /// Seconds gathered toward the next AI period; after each round the surplus is kept, not
        /// dropped.
        /// </summary>
        private float _aiTimer;

        protected Model_Level() { }

        /// <summary>
        /// Minutes and seconds of levelTime, cut to whole seconds: 125.7 s gives "02:05".
        /// </summary>
        public string stringLevelTime { get { return string.Format("{0:00}:{1:00}", (int)levelTime / 60, (int)levelTime % 60); } }
        public LevelVO_Player humanPlayer { get { return Player(humanID); } }
        public LevelVO_Player Player(int index) { return players[index]; }
        public bool IsHuman(int playerID) { return playerID == humanID; }

        /// <summary>
        /// Resets everything and builds the map the mission names (Resources "LevelsJSON/&lt;map&gt;");
        /// a mission whose map is not shipped plays map number (num - 1) % mapCount + 1 of its
        /// edition's maps. The battle starts paused.
        /// </summary>
        public void Load(ModelItem_Mission mission)
        {
            ModelHost_Buildings.Instantiate();
            this.mission = mission;
            // The stored difficulty is shifted up by one and kept within 0 to 4: a stored 2 gives
            // 3, and -1 or less gives 0.
            difficulty = (ModelItem_Mission.Difficulty)Mathf.Clamp(mission.sidDifficulty.value + 1, 0, 4);
            battleIsPaused = true;
            battleIsOver = false;
            levelTime = _aiTimer = 0;
            distanceFactor = panFactor = volumeFactor = 0;
            humanID = 1;
            players = new LevelVO_Player[5];
            // Every side except humanID is flagged AI, neutral 0 included; UpdateAI starts at
            // index 1, so side 0 never acts.
            for (int i = 0; i < players.Length; i++) players[i] = new LevelVO_Player(i) { AI = i != humanID };
            listOfNodes.Clear(); listOfBuildings.Clear(); listOfArmies.Clear(); listOfDecors.Clear(); listOfSelectedBuildings.Clear();

            // A null map name becomes an empty string, so the Resources path is still well formed.
            string name = mission.map ?? "";
            TextAsset ta = Resources.Load<TextAsset>("LevelsJSON/" + name);
            // The fallback strips trailing digits and appends a two-digit map number: map
            // "Forest07" missing on mission 8 gives (8 - 1) % 5 + 1 = 3, so "Forest03" is tried
            // instead.
            if (!ta) ta = Resources.Load<TextAsset>("LevelsJSON/" + (name = name.TrimEnd("0123456789".ToCharArray()) + ((mission.num - 1) % mapCount + 1).ToString("00")));
            // The map is built from the final name even when neither text asset loaded; ta itself
            // is used only for decors below.
            var map = new Model_Map(name);
            foreach (MapVO_Node n in map.listOfNodes)
            {
                // With flipH the map is mirrored about x = 0, and buildings copy this flipped
                // position.
                var node = new LevelVO_Node { ID = n.ID, position = new Vector2(mission.flipH ? -n.position.x : n.position.x, n.position.y) };
                listOfNodes.Add(node);
                if (n.building == null) continue;
                // The level is clamped to 1 to 5 because the balance tables are read at index
                // level - 1, up to 4.
                var b = new LevelVO_Building { nodeID = n.ID, type = n.building.type, level = Mathf.Clamp(n.building.level, 1, 5), playerID = n.building.playerID, layer = n.layer, position = node.position };
                b.currentPlayer = players[b.playerID];
                // A map population of 0 or less means the building starts full at its level's
                // capacity.
                b.currentPopulation = n.building.population > 0 ? n.building.population : b.maxPopulation;
                listOfBuildings.Add(b);
            }
            // Edges are linked only after all nodes exist, so an edge may point to a node listed
            // later.
            foreach (MapVO_Node n in map.listOfNodes)
                foreach (int id in n.edgeList)
                {
                    LevelVO_Node a = listOfNodes.Find(x => x.ID == n.ID), c = listOfNodes.Find(x => x.ID == id);
                    // Unknown target IDs and self-loops are skipped; the Contains checks keep each
                    // link two-way and free of duplicates.
                    if (c == null || a == c) continue;
                    if (!a.edges.Contains(c)) a.edges.Add(c);
                    if (!c.edges.Contains(a)) c.edges.Add(a);
                }
            // Only top-level "Decor" keys become decors; with no text asset the map has none.
            JSONObject json = ta ? new JSONObject(ta.text) : null;
            for (int i = 0; json != null && json.keys != null && i < json.keys.Count; i++)
            {
                if (json.keys[i] != "Decor") continue;
                var decor = new LevelVO_Decor(this);
                decor.Parse(json.list[i]);
                listOfDecors.Add(decor);
            }
            // Sprites, totals and draw order are filled before levelLoaded, so its listeners see a
            // drawable battle.
            UpdateViews();
            levelLoaded.Dispatch();
        }

        /// <summary>
        /// One step of the battle by the scaled frame time; nothing moves while paused or over.
        /// </summary>
        public void Update()
        {
            // mission is null until the first Load, so calling Update before it is harmless.
            if (battleIsPaused || battleIsOver || mission == null) return;
            float dt = Time.deltaTime;
            levelTime += dt;
            foreach (var p in players)
                for (int i = 0; i < p.boostTimers.Length; i++)
                    if (p.boostTimers[i] > 0) p.boostTimers[i] -= dt;
            // Buildings step before armies, so a shot can remove an army before it moves this
            // frame.
            foreach (var b in listOfBuildings) UpdateBuilding(b, dt);
            // A copy is walked because UpdateArmy removes armies that arrive.
            foreach (var a in listOfArmies.ToList()) UpdateArmy(a, dt);
            // Walking backwards and rechecking the count keeps the index valid when decors leave
            // the list through RemoveDecor during the loop.
            for (int i = listOfDecors.Count - 1; i >= 0; i--) if (i < listOfDecors.Count) listOfDecors[i].Update();
            UpdateAI(dt);
            UpdateViews();
            if (humanID > 0)
            {
                // Victory is tested first: when no other non-neutral side holds a building, the
                // human wins, and neutral buildings never block it.
                if (!listOfBuildings.Any(b => b.playerID != 0 && b.playerID != humanID)) End(true);
                else if (!listOfBuildings.Any(b => b.playerID == humanID)) End(false);
            }
        }

        /// <summary>
        /// Ends the battle once: victory fires levelPassed then levelPlayed, defeat levelFailed.
        /// </summary>
        protected void End(bool victory)
        {
            // Ends only once; a later call with the battle already over does nothing.
            if (battleIsOver || mission == null) return;
            battleIsOver = true;
            // The flags are cleared without firing any signal.
            ClearSelectedBuildings();
            if (victory) { levelPassed.Dispatch(); levelPlayed.Dispatch(); }
            else levelFailed.Dispatch();
        }

        public void RemoveDecor(LevelVO_Decor decor) { listOfDecors.Remove(decor); }

        public void AddSelectedBuilding(LevelVO_Building building)
        {
            // A repeated selection is ignored, so select fires only for a newly selected building.
            if (building.Selected) return;
            building.Selected = true;
            listOfSelectedBuildings.Add(building);
            building.select.Dispatch();
        }
        public void RemoveSelectedBuilding(LevelVO_Building building)
        {
            // Unlike adding, removing fires no signal.
            building.Selected = false;
            listOfSelectedBuildings.Remove(building);
        }
        public void ClearSelectedBuildings()
        {
            foreach (var b in listOfSelectedBuildings) b.Selected = false;
            listOfSelectedBuildings.Clear();
        }

        /// <summary>
        /// The building nearest to a map point, or null when none is within pickRadius.
        /// </summary>
        public LevelVO_Building FindNearestBuilding(Vector2 point)
        {
            LevelVO_Building nearest = null;
            float best = pickRadius;
            foreach (var b in listOfBuildings)
            {
                float d = Vector2.Distance(b.position, point);
                // Because of <=, an equal distance goes to the building listed later; beyond
                // pickRadius nothing is picked.
                if (d <= best) { best = d; nearest = b; }
            }
            return nearest;
        }

        /// <summary>
        /// Sends half the units of `from` along the shortest route to `to`: an attack on another
        /// side's building, reinforcement of an own one. False when nothing can go.
        /// </summary>
        public bool Attack(LevelVO_Building from, LevelVO_Building to)
        {
            // Neutral buildings never send armies, and nothing can be sent once the battle is
            // over.
            if (from == null || to == null || from == to || from.playerID == 0 || battleIsOver) return false;
            // Half of the units, rounded down: 7.6 sends 3, and 1.9 gives 0, which refuses the
            // order. Nothing changes before the checks pass.
            float count = Mathf.Floor(from.currentPopulation / 2);
            List<LevelVO_Node> route = FindRoute(from.nodeID, to.nodeID);
            if (count < 1 || route == null) return false;
            from.currentPopulation -= count;
            // Sending any army restarts the source's upgrade progress.
            from.progressUpgradeValue = 0;
            // Speed is in map units per second. The army starts on the source's position, and
            // nextNode keeps its default of 1 because trajectory[0] is the start node.
            var army = new LevelVO_Army { playerID = from.playerID, type = from.curArmyType, count = count, power = from.curArmyPower, armor = from.curArmyArmor, speed = from.curArmySpeed * marchRate, target = to, trajectory = route, position = from.position };
            listOfArmies.Add(army);
            from.attack.Dispatch();
            from.changedState.Dispatch(from);
            // A reinforcement of an own building does not fire attkBuilding.
            if (to.playerID != from.playerID) attkBuilding.Dispatch(from.playerID, to);
            return true;
        }

        /// <summary>
        /// Shortest chain of nodes between two nodes along the map's edges, or null.
        /// </summary>
        List<LevelVO_Node> FindRoute(int fromID, int toID)
        {
            LevelVO_Node start = listOfNodes.Find(n => n.ID == fromID), goal = listOfNodes.Find(n => n.ID == toID);
            if (start == null || goal == null) return null;
            // Dijkstra's search by straight-line edge length. dist holds the best known distance
            // of each reached node, and prev the node it was reached from.
            var dist = new Dictionary<LevelVO_Node, float> { [start] = 0 };
            var prev = new Dictionary<LevelVO_Node, LevelVO_Node>();
            var open = new List<LevelVO_Node> { start };
            while (open.Count > 0)
            {
                // The nearest open node is found by sorting the open list on each pass; the search
                // stops as soon as the goal is taken.
                var n = open.OrderBy(x => dist[x]).First();
                open.Remove(n);
                if (n == goal) break;
                foreach (var m in n.edges)
                {
                    float d = dist[n] + Vector2.Distance(n.position, m.position);
                    // A neighbour is updated only when this path is strictly shorter.
                    if (dist.TryGetValue(m, out float old) && old <= d) continue;
                    dist[m] = d; prev[m] = n;
                    if (!open.Contains(m)) open.Add(m);
                }
            }
            // An unreachable goal gives null. When start equals goal the route is just [goal].
            if (!dist.ContainsKey(goal)) return null;
            var route = new List<LevelVO_Node> { goal };
            while (route[0] != start) route.Insert(0, prev[route[0]]);
            return route;
        }

        void UpdateBuilding(LevelVO_Building b, float dt)
        {
            // Neutral buildings do not grow, upgrade or shoot, but still fire changedState every
            // step.
            if (b.playerID == 0) { b.changedState.Dispatch(b); return; }
            // Growth stops at capacity. Reinforcements can push the population above it, and it
            // stays there.
            if (b.currentPopulation < b.maxPopulation)
                b.currentPopulation = Mathf.Min(b.maxPopulation, b.currentPopulation + b.curBuildingSpeed * growthRate * dt);
            // Needs a full building (one unit more when it cannot grow). Progress gains dt / cost
            // per step, so the upgrade takes curCostUpgrade seconds of staying full: a cost of 10
            // means 10 s.
            if (b.upgradeReady)
            {
                b.progressUpgradeValue += dt / b.curCostUpgrade;
                if (b.progressUpgradeValue >= 1)
                {
                    // The upgrade is paid in population at the old level's cost.
                    b.currentPopulation -= b.curCostUpgrade;
                    b.progressUpgradeValue = 0;
                    b.level++;
                    Count(b.playerID, LevelVO_Player.Counters.DoneUpgrades_All, 1);
                    // Counter offset from Level2: reaching level 3 adds to DoneUpgrades_Level3.
                    // upgradeReady stops at level 5, so the offset stays within Level2 to Level5.
                    Count(b.playerID, LevelVO_Player.Counters.DoneUpgrades_Level2 + (b.level - 2), 1);
                    b.changedLevel.Dispatch(b);
                }
            }
            else b.progressUpgradeValue = 0;
            // Only buildings with a radius fire, at most once per gathered second; subtracting 1
            // keeps the surplus.
            if (b.CurrentRadiusEffect > 0 && (b.shotTimer += dt) >= 1)
            {
                b.shotTimer -= 1;
                LevelVO_Army target = null;
                float best = b.CurrentRadiusEffect;
                foreach (var a in listOfArmies)
                {
                    float d = Vector2.Distance(a.position, b.position);
                    // The nearest army of another side within the radius is taken; own armies are
                    // never targets.
                    if (a.playerID != b.playerID && d <= best) { best = d; target = a; }
                }
                // The second is used up even when there is no target or not enough population for
                // the shot.
                if (target != null && b.currentPopulation >= b.curCostEffect)
                {
                    b.currentPopulation -= b.curCostEffect;
                    // Kills power / armor units, at most the whole army: power 6 against armor 2
                    // kills 3.
                    Kill(b.playerID, target, Mathf.Min(target.count, b.curBuildingPower / target.armor), LevelVO_Player.Counters.KilledUnits_Crusade, LevelVO_Player.Counters.LostUnits_Crusade);
                    // An army worn down to about zero is removed; shot still reports where it
                    // stood.
                    if (target.count <= 0.001f) listOfArmies.Remove(target);
                    b.shot.Dispatch(target.position);
                }
            }
            b.changedState.Dispatch(b);
        }

        void UpdateArmy(LevelVO_Army a, float dt)
        {
            float step = a.speed * dt;
            // A frame's step is spent across segments. What is left after reaching a node carries
            // on toward the next one.
            while (step > 0 && a.nextNode < a.trajectory.Count)
            {
                Vector2 to = a.trajectory[a.nextNode].position, way = to - a.position;
                // Heading in sixteenths of a turn from east, counterclockwise: straight up (+y)
                // gives 4, west gives 8, and down gives -4 + 16 = 12.
                if (way.magnitude > 0.01f) a.direction = ((int)Mathf.Round(Mathf.Atan2(way.y, way.x) / (Mathf.PI / 8)) + 16) % 16;
                // A step that ends mid-segment leaves the army marching until the next frame.
                if (way.magnitude > step) { a.position += way.normalized * step; return; }
                step -= way.magnitude;
                a.position = to;
                a.nextNode++;
            }
            // Reaching the last node removes the army before its arrival is resolved.
            listOfArmies.Remove(a);
            Arrive(a);
        }

        void Arrive(LevelVO_Army a)
        {
            LevelVO_Building t = a.target;
            // Reinforcements join the garrison with no cap.
            if (t.playerID == a.playerID) { t.currentPopulation += a.count; return; }
            t.fight.Dispatch();
            int defender = t.playerID;
            // The garrison's hit points are population times building armor, set against the
            // army's count times power.
            float armor = t.curBuildingArmor, hp = t.currentPopulation * armor, damage = a.count * a.power;
            if (damage > hp)
            {
                // Capture example: garrison 10 with armor 1.5 gives hp 15; 20 units of power 1
                // deal 20, so (20 - 15) / 1 = 5 survive and the army loses 15.
                float garrison = t.currentPopulation, survivors = (damage - hp) / a.power;
                Count(a.playerID, LevelVO_Player.Counters.KilledUnits_Capture, garrison);
                Count(defender, LevelVO_Player.Counters.LostUnits_Defense, garrison);
                // The slain garrison is tallied under the type of army the building sends.
                Units(a.playerID, defender, t.curArmyType, garrison);
                // After this, a.count equals survivors, which Capture installs as the new
                // garrison.
                Kill(defender, a, a.count - survivors, LevelVO_Player.Counters.KilledUnits_Defense, LevelVO_Player.Counters.LostUnits_Capture);
                Count(a.playerID, LevelVO_Player.Counters.DoneAttacks_Success, 1);
                Capture(t, a.playerID, survivors);
            }
            else
            {
                // Repulse example: 10 units of power 1 against armor 1.5 kill 6.67, leaving 3.33.
                // The whole army is lost.
                float killed = damage / armor;
                t.currentPopulation -= killed;
                Count(a.playerID, LevelVO_Player.Counters.KilledUnits_Capture, killed);
                Count(defender, LevelVO_Player.Counters.LostUnits_Defense, killed);
                Units(a.playerID, defender, t.curArmyType, killed);
                Kill(defender, a, a.count, LevelVO_Player.Counters.KilledUnits_Defense, LevelVO_Player.Counters.LostUnits_Capture);
                Count(a.playerID, LevelVO_Player.Counters.DoneAttacks_Failure, 1);
            }
        }

        void Capture(LevelVO_Building t, int playerID, float population)
        {
            // The former owner is read before the building changes hands, so the Lost counters and
            // lostBuilding go to the right side.
            int loser = t.playerID;
            Count(loser, LevelVO_Player.Counters.LostBuildings_All, 1);
            Count(loser, LevelVO_Player.Counters.LostBuildings_Casarm + KindOf(t), 1);
            // Level counters use the level at the moment of capture; the level itself is kept by
            // the new owner.
            Count(loser, LevelVO_Player.Counters.LostBuildings_Level1 + (t.level - 1), 1);
            Count(playerID, LevelVO_Player.Counters.CapturedBuildings_All, 1);
            Count(playerID, LevelVO_Player.Counters.CapturedBuildings_Casarm + KindOf(t), 1);
            Count(playerID, LevelVO_Player.Counters.CapturedBuildings_Level1 + (t.level - 1), 1);
            // A captured building leaves the selection.
            if (t.Selected) RemoveSelectedBuilding(t);
            t.playerID = playerID;
            t.currentPlayer = players[playerID];
            t.currentPopulation = population;
            t.progressUpgradeValue = 0;
            t.changedState.Dispatch(t);
            lostBuilding.Dispatch(loser, t);
            grabBuilding.Dispatch(playerID, t);
        }

        // The award kinds: Casarm = Town, Castle = Fort, Cannon = Cannon and Outpost, Smithy = Forge, Stable = Stable.
        static int KindOf(LevelVO_Building b)
        {
            // The results are offsets from the _Casarm counters, whose enum order is Casarm,
            // Castle, Cannon, Smithy, Stable.
            switch (b.type)
            {
                case MapVO_Building.Type.Fort: return 1;
                case MapVO_Building.Type.Cannon: case MapVO_Building.Type.Outpost: return 2;
                case MapVO_Building.Type.Forge: return 3;
                case MapVO_Building.Type.Stable: return 4;
                default: return 0;
            }
        }

        /// <summary>
        /// Takes units off the army and tallies them for both sides; removing an emptied army is
        /// left to the caller.
        /// </summary>
        void Kill(int killer, LevelVO_Army a, float units, LevelVO_Player.Counters killed, LevelVO_Player.Counters lost)
        {
            a.count -= units;
            Count(killer, killed, units);
            Count(a.playerID, lost, units);
            Units(killer, a.playerID, a.type, units);
        }

        // The counters every kill raises: all units and the victim's unit type, for killer and victim.
        void Units(int killer, int victim, Model_LevelItem_Army.Type type, float units)
        {
            // Offsets from the _Normal counters (Normal, Speedy, Strong): Runner counts as Speedy,
            // Strong as Strong, and any other type as Normal.
            int kind = type == Model_LevelItem_Army.Type.Runner ? 1 : type == Model_LevelItem_Army.Type.Strong ? 2 : 0;
            Count(killer, LevelVO_Player.Counters.KilledUnits_All, units);
            Count(killer, LevelVO_Player.Counters.KilledUnits_Normal + kind, units);
            Count(victim, LevelVO_Player.Counters.LostUnits_All, units);
            Count(victim, LevelVO_Player.Counters.LostUnits_Normal + kind, units);
        }

        /// <summary>
        /// playerID indexes players directly, so the neutral side 0 keeps counters as well.
        /// </summary>
        void Count(int playerID, LevelVO_Player.Counters counter, float value) { players[playerID].AddCounter(counter, value); }

        /// <summary>
        /// Every AI side acts once a period (5 s at Simple down to 2 s at Unreal): of its buildings'
        /// moves it takes the best by the tables' ratings, or holds so a full building can upgrade.
        /// </summary>
        void UpdateAI(float dt)
        {
            // The period shrinks by 0.75 s per difficulty step: difficulty 2 gives 3.5 s. At most
            // one round runs per frame, however much time has passed.
            float period = 5 - 0.75f * (int)difficulty;
            if ((_aiTimer += dt) < period) return;
            _aiTimer -= period;
            for (int p = 1; p < players.Length; p++)
            {
                if (!players[p].AI) continue;
                LevelVO_Building from = null, to = null;
                float best = 0;
                foreach (var s in listOfBuildings)
                {
                    // Buildings under 4 units never act, so an order always sends at least 2.
                    if (s.playerID != p || s.currentPopulation < 4) continue;
                    int st = (int)s.type;
                    // The value of holding for an upgrade grows with fullness: rating 2 at 20 of
                    // 20 gives 1. It is 0 at level 5. A move must beat both this and the best so
                    // far.
                    float hold = s.level < 5 ? Model_LevelItem_Building.ratingForUpgrade[st] * s.currentPopulation / s.maxPopulation / 2 : 0;
                    // Uses the same halved, floored count that Attack would send.
                    float strength = Mathf.Floor(s.currentPopulation / 2) * s.curArmyPower;
                    foreach (var t in listOfBuildings)
                    {
                        if (t == s) continue;
                        int tt = (int)t.type;
                        float score, defence = t.currentPopulation * t.curBuildingArmor;
                        if (t.playerID == p)
                        {
                            // An own building is supported only while enemy armies heading for it
                            // could beat its defence.
                            float threat = listOfArmies.Where(a => a.target == t && a.playerID != p).Sum(a => a.count * a.power);
                            if (threat <= defence) continue;
                            score = Model_LevelItem_Building.ratingForSupport[st] * Model_LevelItem_Building.ratingForProtect[tt];
                        }
                        else
                        {
                            if (strength <= defence) continue;
                            // Score falls as the defence nears the attacking strength: strength 20
                            // against defence 5 keeps 0.75 of the rating.
                            score = (t.playerID == 0 ? Model_LevelItem_Building.ratingForCapture[tt] : Model_LevelItem_Building.ratingForAttack[st]) * (1 - defence / strength);
                        }
                        // Distance discounts the score: 400 map units away halves it.
                        score /= 1 + Vector2.Distance(s.position, t.position) / 400;
                        // Strictly greater, so on a tie the first pair found is kept.
                        if (score > best && score > hold) { best = score; from = s; to = t; }
                    }
                }
                // Attack can still refuse, for example with no route, and then this side does
                // nothing until the next period.
                if (from != null) Attack(from, to);
            }
        }

        void UpdateViews()
        {
            // Totals are rebuilt from zero every step from the buildings' and armies' populations.
            LevelVO_Player.allResources = 0;
            foreach (var p in players) p.curResources = 0;
            float units = 0, x = 0, y = 0;
            foreach (var b in listOfBuildings)
            {
                players[b.playerID].curResources += b.currentPopulation;
                // Buildings use their owner's spriteset row, framed by level - 1.
                b.sprite = Frame(b.spriteset, b.playerID, b.level - 1);
            }
            foreach (var a in listOfArmies)
            {
                players[a.playerID].curResources += a.count;
                // Positions are weighted by unit count, so large armies pull the pan and distance
                // more.
                units += a.count; x += a.position.x * a.count; y += a.position.y * a.count;
                var sets = a.type == Model_LevelItem_Army.Type.Strong ? LevelVO_Army.spritesetGuards : a.type == Model_LevelItem_Army.Type.Runner ? LevelVO_Army.spritesetCavalry : LevelVO_Army.spritesetInfantry;
                // Eight walk frames per heading at 10 frames per second: direction 4 at 1.25 s
                // gives 32 + 12 % 8 = 36.
                a.sprite = Frame(sets, a.playerID, a.direction * 8 + (int)(levelTime * 10) % 8);
            }
            foreach (var p in players) LevelVO_Player.allResources += p.curResources;
            // With no armies marching, pan and distance keep their last values while the volume
            // drops to 0.
            if (units > 0) { panFactor = x / units; distanceFactor = y / units; }
            // 25 units marching gives 0.5; 50 or more gives full volume.
            volumeFactor = Mathf.Clamp01(units / 50);
            listOfSortedObjects = listOfBuildings.Cast<Model_LevelItem>().Concat(listOfArmies).Concat(listOfDecors).OrderByDescending(o => o.position.y).ToArray();
        }

        static UISpriteData Frame(List<SFSpriteset> sets, int player, int index)
        {
            // Gives null when the sprite sets are missing or the side or frame index is beyond
            // them.
            return sets != null && player < sets.Count && index < sets[player].sprites.Count ? sets[player].sprites[index] : null;
        }
    }
}
