/*
 * Spawns zombies in level 1 near or far from the player and checks how they act. A near one ends
 * the fast start and attacks. A far one keeps the Low material and steers round an obstacle. A
 * death removes a zombie and later destroys it, the material pass goes on past a dead zombie, and
 * a blast hurts more the nearer it is.
 */
using UnityEngine;
using Xunit;

public class ZombieTests
{
    [Fact]
    public void NearZombiesEndTheFastStartTurnRealAttackAndStrikeThePlayer()
    {
        Play.Start("1");
        Play.Spawn(1, 2);
        Play.Spawn(2, 2);
        Play.Frames(1);
        Assert.False(Play.Shown("LoadScreen"));
        ZombieController zombie = Play.Zombie(0);
        // Near zombies take walk and attack values in the ranges checked, use the Real material
        // and turn ZombieObst off.
        Assert.InRange(zombie.animator.GetInteger("Walk"), 0, 2);
        Assert.Equal("Real", zombie.GetComponent<ZombieMat>().colorHolders[0].material.name);
        Assert.InRange(zombie.animator.GetInteger("Attack"), 0, 1);
        Assert.False(zombie.GetComponent<ZombieObst>().enabled);
        Play.Frames(150);
        Assert.True(Play.Find<FPS>("Player").currentHealthCount < 5);
    }

    [Fact]
    public void AFarZombieTurnsUprightToThePlayerSteersRoundTheObstacleThenDiesAndGoes()
    {
        Play.Start("1");
        Play.SpawnAt(0);
        Play.Frames(1);
        ZombieController zombie = Play.Zombie(0);
        Assert.Equal("Low", zombie.GetComponent<ZombieMat>().colorHolders[0].material.name);
        Play.Frames(50);
        // By frame 50 the far zombie has moved off x 0 and has not started attacking.
        Assert.NotEqual(0, zombie.transform.position.x, 2);
        Assert.Equal(-1, zombie.animator.GetInteger("Attack"));

        zombie.CloseToPlayer(GameObject.Find("Player_Rot").transform);
        Assert.Equal(0, zombie.transform.eulerAngles.x);
        Assert.Equal(0, zombie.transform.eulerAngles.z);

        zombie.Death();
        // A dead zombie leaves aliveZombies within 100 frames, but its object is destroyed only
        // within 200 more. Unity's == reports a destroyed object as null.
        Play.Frames(100);
        Assert.DoesNotContain(zombie.transform, Play.Find<ZombieCreator>("Spawners").aliveZombies);
        Assert.False(zombie == null);
        Play.Frames(200);
        Assert.True(zombie == null);
    }

    [Fact]
    public void APassChecksTheZombieAfterADeadOne()
    {
        Play.Start("1");
        ZombieController first = Play.Spawn(-3, 6);
        ZombieMat second = Play.Spawn(-3, 6).GetComponent<ZombieMat>();
        Play.Frames(15);
        // The second zombie is forced to Low before the first one dies. It must be back to Real
        // within 13 frames.
        second.colorHolders[0].material = new Material { name = "Low" };
        first.Death();
        Play.Frames(13);
        Assert.Equal("Real", second.colorHolders[0].material.name);
    }

    [Fact]
    public void ABlastHurtsEveryLiveZombieInItAndMoreNearIt()
    {
        Play.Start("1");
        Play.Frames(1);
        ZombieCreator creator = Play.Find<ZombieCreator>("Spawners");
        creator.aliveZombies.Clear();
        ZombieController dead = Play.Spawn(0, 3), near = Play.Spawn(0, 4), far = Play.Spawn(0, 8);
        dead.Death();
        // Only the two living zombies remain listed, and the one at z 4 loses more health than the
        // one at z 8.
        creator.RpgBoom(GameObject.Find("Player"), 10);
        Assert.True(near.health < far.health);
        Assert.True(far.health < 100);
        Assert.Equal(2, creator.aliveZombies.Count);
    }
}
