/*
 * Builds the round's scene graph in one pass: the rope, the ball, then the shadow, looper and
 * ground that refer to it, then the managers whose fields point at those objects and at prefabs
 * made by the private helpers. The hoop, hoop-score and star prefabs are registered through
 * Make.Prefab and handed to their managers. Objects that are shown only at certain moments start
 * inactive: the rope and its anchor, the perfect text, the time-out image, the spines, the unlock
 * notice and each hoop's perfect effect.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The round: the ball with its shadow and screen-edge looper, the hoop and score prefabs, the
    /// ground, the controllers of level, score, time, stars, spines and rope, the unlock notice and
    /// the HUD. The screen is 5.625 x 10 world units, centred on the origin.
    /// </summary>
    public static class GameScene
    {
        public static void Build()
        {
            // This 1080 x 1920 canvas parents the HUD, the timer, the notice and the hoop score
            // holder.
            RectTransform canvas = Make.Rect("Canvas", null, 1080, 1920);

            RopeController rope = Make.Add<RopeController>("RopeController");
            // y = 5 is the top edge of the 10-unit-tall screen.
            rope.ropeAnchor = Make.At("RopeAnchor", null, 1.6125f, 5f);
            // With zero gravity scale, the anchor and the rope do not fall on their own.
            rope.ropeAnchor.AddComponent<Rigidbody2D>().gravityScale = 0;
            rope.ballAnchorTrans = Make.Obj("BallAnchor", rope.ropeAnchor.transform).transform;
            SpriteRenderer ropeSprite = Make.Renderer("Rope", null, "Rope", 0.1f, 0.4f);
            rope.rope = ropeSprite.gameObject;
            rope.rope.AddComponent<Rigidbody2D>().gravityScale = 0;
            // The joint's connected body is not set here.
            rope.rope.AddComponent<FixedJoint2D>();
            rope.ropeAnchor.SetActive(false);
            rope.rope.SetActive(false);

            BallController ball = Ball();

            BallShadow shadow = Make.Renderer("BallShadow", null, "Shadow", 0.6f, 0.2f).gameObject.AddComponent<BallShadow>();
            // The ground, 1 unit tall at y = -5, tops out at -4.5; the 0.2-tall shadow at -4.4
            // spans -4.5 to -4.3, so it rests on the ground.
            shadow.transform.position = new Vector3(0, -4.4f);
            shadow.ball = ball;

            BallPositionLooper looper = Make.Add<BallPositionLooper>("BallPositionLooper");
            looper.ball = ball.gameObject;
            looper.leftSpawner = Make.Obj("LeftSpawner", looper.transform).transform;
            looper.rightSpawner = Make.Obj("RightSpawner", looper.transform).transform;
            // Two trigger colliders on the looper, one offset to x = -20 and one to x = 20.
            foreach (float side in new[] { -20f, 20f })
            {
                BoxCollider2D border = looper.gameObject.AddComponent<BoxCollider2D>();
                border.isTrigger = true;
                border.offset = new Vector2(side, 0);
            }

            SpriteRenderer ground = Make.Renderer("Ground", null, "Ground", 5.625f, 1f);
            ground.transform.position = new Vector3(0, -5f);
            // The ground collider is 20 units wide while its sprite is 5.625, the screen width.
            ground.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(20, 1);
            ground.gameObject.AddComponent<GroundCollisionChecker>();

            HoopManager hoops = Make.Add<HoopManager>("HoopManager");
            hoops.hoopHolder = Make.Obj("Hoops").transform;
            hoops.scoreHolder = Make.Rect("Scores", canvas, 1080, 1920);
            hoops.fullscreenRect = canvas;
            hoops.hoopPrefab = Hoop();
            hoops.scorePrefab = HoopScorePrefab();
            hoops.ground = ground;
            // Hoop placement areas, all spanning x 1.6 to 2.8: y 1 to 3, y -2.5 to -0.5, and y
            // -0.5 to 0.5.
            hoops.validBoundsList = new[]
            {
                new Bounds(new Vector3(2.2f, 2f), new Vector3(1.2f, 2f)),
                new Bounds(new Vector3(2.2f, -1.5f), new Vector3(1.2f, 2f)),
                new Bounds(new Vector3(2.2f, 0f), new Vector3(1.2f, 1f))
            };

            Make.Add<LevelController>("LevelController");

            ScoreController score = Make.Add<ScoreController>("ScoreController");
            score.scoreText = Make.Tmp("Score", canvas);
            score.perfectText = Make.Text("Perfect", canvas);
            score.perfectText.gameObject.SetActive(false);
            score.scoreTypeText = Make.Text("ScoreType", canvas);

            TimeController time = Make.Add<TimeController>("TimeController");
            time.timer = Make.Obj("Timer", canvas, true);
            time.timeImage = Make.Image("TimeBar", time.timer.transform, "TimeNormal");
            // The normal sprite is read back from the image so the timer can switch between it and
            // the warning sprite.
            time.normalSprite = time.timeImage.sprite;
            time.timeOutSprite = Make.Sprite("TimeWarning");
            time.timeOutObj = Make.Image("TimeOut", canvas, "TimeOut").gameObject;
            time.timeOutObj.SetActive(false);

            StarManager stars = Make.Add<StarManager>("StarManager");
            stars.starHolder = Make.Obj("Stars").transform;
            // Stars spawn within x -2 to 2 and y -1.5 to 3.5.
            stars.spawmBounds = new Bounds(new Vector3(0, 1f), new Vector3(4f, 5f));
            stars.starPrefab = Star();

            PineController pines = Make.Add<PineController>("PineController");
            // The spines sit at x = -4 and x = 4, each with a 0.4 x 4 trigger.
            pines.left = Spine("SpineLeft", -4f);
            pines.right = Spine("SpineRight", 4f);

            SkinUnlockNotificationController unlock = Make.Add<SkinUnlockNotificationController>("SkinUnlockNotification");
            unlock.view = Make.Ui<SkinUnlockNotificationView>("UnlockNotice", canvas, 600, 200);
            // The notice sits 700 canvas units above the centre.
            unlock.view.transform.localPosition = new Vector3(0, 700);
            unlock.view.background = Make.Image("Background", unlock.view.transform, "NoticeBackground", 600, 200);
            unlock.view.ball = Make.UIBall("Ball", unlock.view.transform);
            unlock.view.gameObject.SetActive(false);

            UIIngame hud = Make.Ui<UIIngame>("Ingame", canvas, 1080, 1920);
            hud.missionLabel = Make.Text("Mission", hud.transform);
            // Only the touch button is kept on the HUD; Exit is the only back button here.
            hud.interactButton = Make.Button("Touch", hud.transform, hud, nameof(UIIngame.OnUserTouchScreen));
            Make.Button("Pause", hud.transform, hud, nameof(UIIngame.OnTouchPause));
            Make.Button("Exit", hud.transform, hud, nameof(UIIngame.OnTouchExitGame), true);
        }

        static BallController Ball()
        {
            // The ball's sprite uses the default ball's name, Ball_Default.
            SpriteRenderer sprite = Make.Renderer("Ball", null, "Ball_Default", 0.6f, 0.6f);
            GameObject go = sprite.gameObject;
            BallView view = go.AddComponent<BallView>();
            view.ball = sprite;
            CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
            // A radius of 0.3 matches the 0.6-wide sprite.
            circle.radius = 0.3f;
            Rigidbody2D body = go.AddComponent<Rigidbody2D>();
            body.gravityScale = 2;
            BallController ball = go.AddComponent<BallController>();
            ball.view = view;
            ball.circle2D = circle;
            ball.rigid2D = body;
            // The tail and fire particles are children of the ball, so they move with it.
            ball.tailPar = Make.Add<ParticleSystem>("Tail", go.transform);
            ball.firePar = Make.Add<ParticleSystem>("Fire", go.transform);
            return ball;
        }

        /// <summary>
        /// The hoop stands at the screen edge and its basket 1.2 units inside it; the score trigger
        /// spans the basket's mouth.
        /// </summary>
        static GameObject Hoop()
        {
            SpriteRenderer root = Make.Prefab(Make.Renderer("Hoop", null, "Hoop", 1.2f, 0.6f));
            HoopView view = root.gameObject.AddComponent<HoopView>();
            view.axle = Make.Renderer("Axle", root.transform, "Axle");
            view.basket = Make.Renderer("Basket", root.transform, "Basket", 0.9f, 0.3f);
            // The basket sits 1.2 units toward the screen centre from the hoop root.
            view.basket.transform.localPosition = new Vector3(-1.2f, 0);
            // Two hinge joints go on the basket, with no anchors or connections set here.
            view.basket.gameObject.AddComponent<HingeJoint2D>();
            view.basket.gameObject.AddComponent<HingeJoint2D>();
            view.basketFront = Make.Renderer("BasketFront", view.basket.transform, "BasketFront");
            view.basketBackNet = Make.Renderer("NetBack", view.basket.transform, "NetBack");
            view.basketNet = Make.Add<SkinnedMeshRenderer>("Net", view.basket.transform);
            view.cloth = view.basketNet.gameObject.AddComponent<Cloth>();
            // The score point is 0.8 units above the basket's centre.
            view.scoreTrans = Make.At("ScorePoint", root.transform, -1.2f, 0.8f).transform;

            HoopController hoop = root.gameObject.AddComponent<HoopController>();
            hoop.hoopView = view;
            // The 0.9 x 0.2 trigger, centred at (-1.2, -0.1), spans x -1.65 to -0.75 and y -0.2 to
            // 0, matching the basket's 0.9 width.
            BoxCollider2D trigger = Make.At("ScoreTrigger", root.transform, -1.2f, -0.1f).AddComponent<BoxCollider2D>();
            trigger.isTrigger = true;
            trigger.size = new Vector2(0.9f, 0.2f);
            hoop.scoreChecker = trigger.gameObject.AddComponent<HoopScoreChecker>();
            hoop.perfectEffect = Make.Renderer("PerfectEffect", view.basket.transform, "PerfectEffect");
            hoop.perfectEffect.gameObject.SetActive(false);
            return root.gameObject;
        }

        static GameObject HoopScorePrefab()
        {
            // Two texts, the streak and the points, inside a 300 x 100 UI object.
            HoopScore score = Make.Prefab(Make.Ui<HoopScore>("HoopScore", null, 300, 100));
            score.text = Make.Text("Streak", score.transform);
            score.pointText = Make.Text("Points", score.transform);
            return score.gameObject;
        }

        static GameObject Star()
        {
            StarController star = Make.Prefab(Make.Add<StarController>("Star"));
            star.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
            // The collider just added is fetched back to set its radius to 0.3, matching the 0.6
            // star sprite.
            star.GetComponent<CircleCollider2D>().radius = 0.3f;
            star.sprite = Make.Renderer("Sprite", star.transform, "Star", 0.6f, 0.6f);
            return star.gameObject;
        }

        static Spine Spine(string name, float x)
        {
            Spine spine = Make.At(name, null, x, 0).AddComponent<Spine>();
            BoxCollider2D box = spine.gameObject.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.size = new Vector2(0.4f, 4f);
            // Each spine spans y -2 to 2 and starts inactive.
            spine.gameObject.SetActive(false);
            return spine;
        }
    }
}
