using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace Match3;

/// <summary>
/// State_Game as the scene holds it: a camera, GameInstanceBehaviour with its counters, the power-up
/// bar, the candy pool and a board (1×1 tiles); pieces come from prefabs registered under Resources.
/// </summary>
public abstract class Match3Scene : GameTest
{
    protected Camera cam;
    protected GameInstanceBehaviour game;
    protected PowerUpManager powerUps;
    protected BoardBehaviours board;
    protected readonly List<object> collected = new List<object>();

    protected T Board<T>(int cols, int rows, int mode, params Vector2[] holes) where T : BoardBehaviours
    {
        Random.InitState(mode); // refilled candies, and so the lines they make, come the same each run
        GameModel.Instance.currentMode = mode;
        GameModel.Instance.BakingConfig = new BakingModeConfig();
        cam = Make<Camera>("camera");
        cam.gameObject.tag = "MainCamera";
        GameObject g = new GameObject("game");
        g.SetActive(false);
        game = g.AddComponent<GameInstanceBehaviour>();
        game.GamePlayCamera = cam;
        game.fishTransform = game.gift1Transform = game.gift2Transform = game.gift3Transform = Child(game, "counter").transform;
        game.fishTransform.position = new Vector3(0, 4, 0);
        game.giftMaterialList = new[] { new Material(), new Material() };
        game.black = Make<BlackOverlayBehaviour>();
        g.SetActive(true);
        powerUps = Make<PowerUpManager>();
        powerUps.listPowerUp = new PowerUpBehaviour[0];
        Make<PoolController>();
        EventDispatcher.Instance.RegisterListener(EventID.OnCollect, collected.Add);
        GameObject b = new GameObject("board");
        b.SetActive(false);
        T t = b.AddComponent<T>();
        t.boardColumn = cols;
        t.boardRow = rows;
        t.boardTileW = t.boardTileH = 1;
        t.holes.AddRange(holes);
        t.candyPrefab = Prefab<CandyBehaviour>("prefabs/puzzle/CandyBehaviour");
        b.SetActive(true);
        board = t;
        return t;
    }

    // A prefab registered under path, once: T on a spine with its renderer, a kinematic body, particles.
    protected static T Prefab<T>(string path) where T : Component
    {
        GameObject p = Resources.Load(path) as GameObject;
        if (p == null)
        {
            p = EngineHost.NewPrefab(path);
            p.AddComponent<SkeletonAnimation>();
            p.AddComponent<Rigidbody2D>().isKinematic = true;
            p.AddComponent<TrailRenderer>();
            new GameObject("particle").transform.SetParent(p.transform);
            p.transform.GetChild(0).gameObject.AddComponent<TrailRenderer>();
            p.transform.GetChild(0).gameObject.AddComponent<ParticleSystem>();
            if (p.AddComponent<T>() is CandyBehaviour c)
            {
                c.downSpeed = c.downMax = c.swapSpeed = c.crossSpeed = c.unifySpeed = 5;
                c.timeanimexplode = 0.2f;
            }
            EngineHost.RegisterResource(path, p);
        }
        return p.GetComponent<T>();
    }

    // A piece of class T resting in its cell, taken from the pool.
    protected T Piece<T>(int id, int col, int row, bool fish = false) where T : CandyBehaviour
    {
        T piece = (T)PoolController.Instance.getFromPool(Prefab<T>("prefabs/puzzle/" + typeof(T).Name), board.transform);
        piece.InitNormal(id, col, row, "blue", fish);
        Place(piece, col, row);
        return piece;
    }

    // Candies in rows of cols, ids by row, in a feed round; GameEventBehaviour takes the pointer. START once the board settles.
    protected CandyBehaviour[] Grid(int cols, params int[] ids)
    {
        Board<BoardBehaviours>(cols, ids.Length / cols, (int)GameMode.Type.CLASSIC);
        Make<GameEventBehaviour>().SwipeRate = 0.5f;
        CandyBehaviour[] pieces = new CandyBehaviour[ids.Length];
        for (int i = 0; i < ids.Length; i++)
        {
            pieces[i] = Piece<CandyBehaviour>(ids[i], i % cols, i / cols);
        }
        EngineHost.Run(2);
        return pieces;
    }

    protected static void Drag(Vector3 from, Vector3 to)
    {
        EngineHost.SetPointer(from, true);
        EngineHost.Run(1);
        EngineHost.SetPointer(to, false);
        EngineHost.Run(1);
    }

    protected void Place(Component piece, int col, int row)
    {
        piece.transform.SetParent(board.transform);
        piece.transform.localPosition = board.getBoardPositionWithColRow(col, row);
        board.listCandies[col][row] = piece.gameObject;
    }

    // The board's counter of id, with its text, placed where pieces fly to.
    protected Text Counter(int id, int num)
    {
        Text text = Make<Text>("counter" + id);
        text.transform.position = new Vector3(0, 4, 0);
        board.listCollect.Add(new CollectPiece(id, num));
        board.collectTexts = board.collectTexts.Append(text).ToArray();
        board.collectTransforms = board.collectTransforms.Append(text.transform).ToArray();
        return text;
    }

    protected Vector3 Screen(int col, int row)
    {
        return cam.WorldToScreenPoint(board.transform.position + board.getBoardPositionWithColRow(col, row));
    }

    protected static int[] Ids(CandyBehaviour[] pieces)
    {
        return pieces.Select(p => p.mID).ToArray();
    }
}
