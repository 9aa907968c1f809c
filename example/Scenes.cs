/*
 * Builds either scene from scratch each time Engine runs a registered level. Both scenes get the
 * same menu, localization, sound, light, board, ball and level-manager objects. The flag decides
 * the menu type, whether Balls runs in main-menu mode, and whether the scene gets the menu camera
 * with its pivot or the game camera with its two highlight projectors. Several values must stay in
 * step by hand: the 9 by 9 size given to Matrix, Balls and LevelManager, the cell names poly01 to
 * poly081, and layer 8, which the cell colliders and the level manager's mask share.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine host's part that scene files would hold: builds scene 0 (main menu) and scene 1
/// (game) in code, with the objects, names and inspector values that the scripts look up. Cell
/// row r, column c stands at (c, 0, -r), under screen pixel (560 + 100c, 940 - 100r).
/// </summary>
public static class Scenes {

    public static void Register() {
        Engine.scenes[0] = () => Build(false);
        Engine.scenes[1] = () => Build(true);
    }

    private static void Build(bool game) {
        Menu menu = new GameObject("UserInterface").AddComponent<Menu>();
        menu.menuType = game ? 1 : 0;
        // Every public Texture2D field of Menu gets a 1x1 texture named after the field, so
        // GUI.DrawTexture reports names such as texButtonPassiveUp.
        foreach (FieldInfo field in typeof(Menu).GetFields()) {
            if (field.FieldType == typeof(Texture2D)) {
                field.SetValue(menu, new Texture2D(1, 1) { name = field.Name });
            }
        }
        new GameObject("Localizations").AddComponent<Localizations>();
        new GameObject("SoundMaster").AddComponent<SoundMaster>();
        new GameObject("DirectionalLight").AddComponent<Light>();

        GameObject board = new GameObject("Board");
        // This is the centre of the grid, which spans (0, 0, 0) to (8, 0, -8); PointMain later
        // looks at it from above.
        board.transform.position = new Vector3(4, 0, -4);
        Matrix matrix = board.AddComponent<Matrix>();
        matrix.namePoly = "poly0";
        matrix.vertical = 9;
        matrix.horizontal = 9;
        for (int k = 0; k < 81; k++) {
            // Names run poly01 to poly081 in row order: k = 10 gives poly011 at row 1, column 1,
            // position (1, 0, -1).
            GameObject cell = new GameObject("poly0" + (k + 1));
            cell.AddComponent<Collider>();
            // Layer 8 matches the mask 1 << 8 = 256 set on LevelManager, so Physics.Raycast with
            // that mask matches these cells.
            cell.layer = 8;
            cell.transform.parent = board.transform;
            cell.transform.position = new Vector3(k % 9, 0, -(k / 9));
        }

        // Made as prefabs, so Find does not see these templates and they get no Update; their
        // destroy timers are 1 s and 0.3 s.
        GameObject fireWorks = Engine.Prefab("FireWorks");
        fireWorks.AddComponent<DestroyObjectOnTime>().time = 1f;
        GameObject flash = Engine.Prefab("FlashLighting");
        flash.transform.position = new Vector3(0, 1, 0);
        flash.AddComponent<DestroyObjectOnTime>().time = 0.3f;

        GameObject ballsObject = new GameObject("Balls");
        Balls balls = ballsObject.AddComponent<Balls>();
        balls.Objects = new List<GameObject>();
        balls.types = new List<string>();
        // Objects and types are filled in the same loop, so index i of one matches index i of the
        // other; Play.Put copies Objects[0], the red ball.
        foreach (string colour in new[] { "red", "green", "blue", "yellow", "purple", "cyan", "brown" }) {
            GameObject ball = Engine.Prefab("ball_" + colour);
            ball.transform.position = new Vector3(0, 0.5f, 0);
            ball.AddComponent<Collider>();
            ball.AddComponent<Rigidbody>();
            DestroyBall destroyBall = ball.AddComponent<DestroyBall>();
            destroyBall.FireWorks = new List<GameObject> { fireWorks };
            destroyBall.Sounds = new List<string> { "firework1", "firework2" };
            balls.Objects.Add(ball);
            balls.types.Add(colour);
        }
        balls.Board = board;
        balls.FlashLighting = flash;
        balls.soundFlash = "flash";
        balls.nameBall = "ball";
        // 81 is the whole 9 by 9 board.
        balls.maxCountBalls = 81;
        balls.boardVertical = 9;
        balls.boardHorizontal = 9;
        balls.timeGenerate = 0.2f;
        balls.timeDestroyBall = 0.2f;
        balls.timeDelayGenerate = 0.4f;
        balls.isMainMenu = !game;

        LevelManager levelManager = new GameObject("LevelManager").AddComponent<LevelManager>();
        levelManager.Board = board;
        levelManager.Balls = ballsObject;
        levelManager.boardVertical = 9;
        levelManager.boardHorizontal = 9;
        levelManager.timeFlipCameraPos = 20f;
        levelManager.SoundBallClick = "ballClick";
        levelManager.SoundCellClick = "cellClick";
        levelManager.mask.value = 1 << 8;

        if (!game) {
            GameObject menuCamera = new GameObject("MenuCamera");
            menuCamera.AddComponent<Camera>();
            menuCamera.transform.position = new Vector3(4, 6, -14);
            GameObject pivot = new GameObject("MenuCameraPivot");
            // The pivot starts at the camera's own position and is handed the camera; the early
            // return leaves the menu scene without projectors or a game camera.
            pivot.transform.position = menuCamera.transform.position;
            pivot.AddComponent<MenuCameraControl>().Cam = menuCamera;
            return;
        }
        GameObject cameraRotate = new GameObject("CameraRotate");
        GameObject camera = new GameObject("Camera");
        camera.AddComponent<Camera>();
        ControlCameraGame control = camera.AddComponent<ControlCameraGame>();
        control.CameraRotate = cameraRotate;
        control.PointMain = new GameObject("PointMain").transform;
        // PointMain sits 12 above the board centre and faces it; the tests expect the camera back
        // at (4.00, 12.00, -4.00) after a line is cleared.
        control.PointMain.position = new Vector3(4, 12, -4);
        control.PointMain.LookAt(board.transform);
        control.PointStart = new GameObject("PointStart").transform;
        control.PointStart.position = new Vector3(4, 8, -14);
        // Both projectors start disabled, and Report lists only enabled ones, so the highlights
        // line stays empty until the scripts enable one.
        levelManager.RedProjector = Projector("RedProjector");
        levelManager.GreenProjector = Projector("GreenProjector");
    }

    private static GameObject Projector(string name) {
        GameObject projector = new GameObject(name);
        // Height 5 is the y that the tests expect in highlight positions such as (c, 5, -r).
        projector.transform.position = new Vector3(0, 5, 0);
        projector.AddComponent<Projector>().enabled = false;
        projector.AddComponent<ProjectorControl>();
        return projector;
    }
}
