using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as a player runs it: a fresh engine with the example's scenes, started at the menu.
/// </summary>
static class Play
{
    static Play() => Scenes.Register();

    // A first run at the menu; for a level, the weapon in the first slot is chosen and Start
    // pressed, and the level is loaded but not yet run.
    public static void Start(string scene = "Menu", int weapon = 0)
    {
        PlayerLoop.Reset();
        // A fresh process: the store is not set up yet.
        typeof(Purchaser).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        SceneManager.LoadScene("Menu");
        Frames(1);
        if (scene == "Menu") return;
        MenuController menu = Find<MenuController>("Canvas");
        menu.FirstWeapon = weapon;
        Frames(1);
        menu.ChoosenLevel = scene;
        menu.StartLoad();
    }

    // Zombies come only from these spawn points of the level.
    public static ZombieCreator SpawnAt(params int[] spawners)
    {
        ZombieCreator creator = Find<ZombieCreator>("Spawners");
        creator.spawners = spawners.Select(i => creator.spawners[i]).ToArray();
        return creator;
    }

    // A zombie of the level's prefab, listed as ZombieCreator lists those it spawns.
    public static ZombieController Spawn(float x, float z)
    {
        ZombieCreator creator = Find<ZombieCreator>("Spawners");
        GameObject zombie = Object.Instantiate(creator.zombies[0], new Vector3(x, 0, z), Quaternion.identity);
        creator.aliveZombies.Add(zombie.transform);
        return zombie.GetComponent<ZombieController>();
    }

    public static ZombieController Zombie(int index) => Find<ZombieCreator>("Spawners").aliveZombies[index].GetComponent<ZombieController>();

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) PlayerLoop.Frame();
    }

    // Runs frames until done holds, for at most a minute of game time.
    public static void Until(System.Func<bool> done)
    {
        for (int i = 0; i < 3000 && !done(); i++) PlayerLoop.Frame();
        Assert.True(done());
    }

    public static void Press(string name, string method, object argument = null)
    {
        GameObject.Find(name).SendMessage(method, argument);
        Frames(1);
    }

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static int Money => Encrypt.GetInt("Money");
}
