/*
 * Builds, in its constructor, every ball, hoop and level that the boot scene hands to the item and
 * level holders. Each of the Ball, Hoop and Level helpers makes an object, fills its item
 * component, registers it through Make.Prefab and keeps the returned item. Stage appends to the
 * stages list, so stage order gives stage numbers. Balls and hoops must be built before the
 * stages, because two stages point at balls[1] and hoops[1].
 */
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The game's assets, as the project's prefabs would hold them: balls (each locked one with its
    /// mission on its object), hoops and levels. Art is blank placeholders; the names matter.
    /// </summary>
    public class GameData
    {
        /// <summary>
        /// These lists are filled only by the helpers below, in call order, so an index here is the
        /// order of creation.
        /// </summary>
        public readonly List<BallItem> balls = new List<BallItem>();
        public readonly List<HoopItem> hoops = new List<HoopItem>();
        public readonly List<LevelItem> stages = new List<LevelItem>();
        /// <summary>
        /// Built through Level rather than Stage, so it has no number and is not in stages.
        /// </summary>
        public LevelItem classic;

        /// <summary>
        /// Difficulty colours as RGB: green, orange and red.
        /// </summary>
        static readonly Color Easy = new Color(0.3f, 0.8f, 0.3f), Medium = new Color(1f, 0.6f, 0.1f), Hard = new Color(0.9f, 0.2f, 0.2f);

        public GameData()
        {
            // The default ball has no mission and is index 0; Ball_Chain10 is index 1.
            Ball("Ball_Default", null);
            Ball<Chain10Perfects>("Ball_Chain10");
            Ball<Chain20Perfects>("Ball_Chain20");
            Ball<ClearAllStages>("Ball_AllStages");
            Ball<Exactly117Points>("Ball_117");
            Ball<Play100Games>("Ball_100Games");
            Ball<Play300Games>("Ball_300Games");
            Ball<Score1000Perfects>("Ball_1000Perfects");
            Ball<Score100Point>("Ball_100Points");
            Ball<Score250Point>("Ball_250Points");
            Ball<Score25TimesNotExitScreen>("Ball_25InScreen");
            Ball<Score2TimesLessThanSeconds>("Ball_Quick");
            Ball<Score500Baskets>("Ball_500Baskets");
            Ball<Score5TimesWhenTimeOut>("Ball_TimeOut");

            Hoop("Hoop_Blue", null);
            // Only the red hoop gets a price (10); the other two keep HoopItem's own price.
            Hoop("Hoop_Red", 10);
            Hoop("Hoop_Gold", null);

            // The classic level is the only one whose goal and time are set per basket with a 10 s
            // limit and a 100000-point goal.
            classic = Level("Level_Classic", "Score as much as you can", Medium, i =>
            {
                i.goalScores = 100000;
                i.timeType = TimeType.PER_BASKET;
                i.limitedTime = 10;
                i.continueTimes = 1;
            });
            // The first stage made is named Level_1, and each later one takes the next number.
            Stage("Score 1 basket", Easy, i => { i.goalScoredBalls = 1; i.timeType = TimeType.INFINITY; });
            Stage("Score 3 points in 30 s", Easy, i => { i.goalScores = 3; i.limitedTime = 30; i.continueTimes = 1; });
            Stage("Score 1 perfect", Easy, i => { i.goalPerfect = 1; i.timeType = TimeType.INFINITY; i.controllerType = BallControllType.GRAVITY_LEFT; });
            // Stage 4 unlocks balls[1], which is Ball_Chain10.
            Stage("Score 2 perfects in a row", Medium, i => { i.perfectStreak = 2; i.timeType = TimeType.INFINITY; }).willUnlockBall = balls[1];
            Stage("Score 2 baskets, 10 s each, crazy hoops", Medium, i => { i.goalScoredBalls = 2; i.timeType = TimeType.PER_BASKET; i.limitedTime = 10; i.hoopType = HoopType.CRAZY; });
            // Stage 6 unlocks hoops[1], which is Hoop_Red.
            Stage("Score 2 baskets in 20 s, moving hoops", Medium, i => { i.goalScoredBalls = 2; i.limitedTime = 20; i.hoopType = HoopType.MOVING; }).willUnlockHoop = hoops[1];
            Stage("Cut the rope into the hoop", Easy, i => { i.goalScoredBalls = 1; i.timeType = TimeType.INFINITY; i.hoopType = HoopType.HANGING_MODE; i.controllerType = BallControllType.HANGING; });
            Stage("Smash 2 baskets", Medium, i => { i.goalScoredBalls = 2; i.timeType = TimeType.INFINITY; i.controllerType = BallControllType.SMASH; });
            Stage("Score 2 baskets, gravity up", Hard, i => { i.goalScoredBalls = 2; i.timeType = TimeType.INFINITY; i.controllerType = BallControllType.REVERSE_GRAVITY_RIGHT; });
            Stage("Score 2 baskets, gravity up, to the left", Hard, i => { i.goalScoredBalls = 2; i.timeType = TimeType.INFINITY; i.controllerType = BallControllType.REVERSE_GRAVITY_LEFT; });
            Stage("Score 3 baskets in 30 s, mind the spines", Hard, i => { i.goalScoredBalls = 3; i.limitedTime = 30; i.isHaveSpine = true; i.continueTimes = 1; });
            Stage("Score 10 points, 8 s each, crazy hoops", Hard, i => { i.goalScores = 10; i.timeType = TimeType.PER_BASKET; i.limitedTime = 8; i.hoopType = HoopType.CRAZY; i.controllerType = BallControllType.GRAVITY_LEFT; });
            Stage("Score 2 perfects in 40 s, mind the spines", Hard, i => { i.goalPerfect = 2; i.limitedTime = 40; i.isHaveSpine = true; });
        }

        void Ball(string name, System.Type mission)
        {
            GameObject go = Make.Obj(name);
            // The mission component, when there is one, goes on the same object before BallItem is
            // added.
            if (mission != null) go.AddComponent(mission);
            BallItem item = go.AddComponent<BallItem>();
            item.ball = Make.Sprite(name, 0.6f, 0.6f);
            // Mission balls vary only in green, 0.5 plus 0.03 per ball already listed:
            // Ball_Chain10 is made at Count 1, giving 0.53, and Ball_TimeOut at Count 13, giving
            // 0.89.
            item.fireColor = mission == null ? Color.red : new Color(1f, 0.5f + balls.Count * 0.03f, 0.1f);
            item.notiString = name;
            balls.Add(Make.Prefab(item));
        }

        /// <summary>
        /// The generic form passes typeof(T), so every mission ball goes through the same path.
        /// </summary>
        void Ball<T>(string name) where T : Component => Ball(name, typeof(T));

        void Hoop(string name, int? price)
        {
            // Each part's sprite name is the hoop name plus a suffix, for example Hoop_Blue_Axle;
            // the net is a material rather than a sprite.
            HoopItem item = Make.Add<HoopItem>(name);
            item.axle = Make.Sprite(name + "_Axle");
            item.basket = Make.Sprite(name + "_Basket");
            item.basketFront = Make.Sprite(name + "_BasketFront");
            item.netBack = Make.Sprite(name + "_NetBack");
            item.basketNetFront = Make.Sprite(name + "_NetFront");
            item.netFront = new Material(name + "_Net");
            item.adverBackground = Make.Sprite(name + "_Background");
            if (price.HasValue) item.price = price.Value;
            hoops.Add(Make.Prefab(item));
        }

        LevelItem Level(string name, string detail, Color color, System.Action<LevelInfo> set)
        {
            LevelItem item = Make.Add<LevelItem>(name);
            // A fresh LevelInfo is made before the callback runs, so fields the callback does not
            // set keep LevelInfo's defaults.
            item.info = new LevelInfo();
            set(item.info);
            item.levelDetail = detail;
            item.difficultyColor = color;
            return Make.Prefab(item);
        }

        LevelItem Stage(string detail, Color color, System.Action<LevelInfo> set)
        {
            // Count is read before the Add, so the first stage is Level_1; this matches
            // GamePlayer.Label, which shows IndexOf plus 1.
            LevelItem item = Level("Level_" + (stages.Count + 1), detail, color, set);
            stages.Add(item);
            // Returning the item lets a caller chain an unlock onto the new stage.
            return item;
        }
    }
}
