/*
 * Tests the static GameGlobal flags and the events that their setters and the battle calls raise,
 * recording each event with the flag value seen inside the handler.
 */
using System;
using System.Collections.Generic;
using Xunit;

// GameGlobal's state is static: each test starts outside a battle and unsubscribes in Dispose.
public class GameGlobalTests : IDisposable
{
    readonly List<string> _events = new List<string>();

    public GameGlobalTests()
    {
        // Ends any battle before subscribing, so the reset's own events are not recorded and each
        // test starts with fighting false.
        GameGlobal.OnEndBattle(false);
        GameGlobal.OnStartBattleEvent += Started;
        GameGlobal.OnEndBattleEvent += Ended;
        GameGlobal.OnChangeFighting += Fighting;
        GameGlobal.OnHeroChangeFace += Face;
        GameGlobal.OnBossScene += Boss;
    }

    /// <summary>
    /// The static events outlive this instance; without unsubscribing, old handlers would keep
    /// adding to old lists.
    /// </summary>
    public void Dispose()
    {
        GameGlobal.OnStartBattleEvent -= Started;
        GameGlobal.OnEndBattleEvent -= Ended;
        GameGlobal.OnChangeFighting -= Fighting;
        GameGlobal.OnHeroChangeFace -= Face;
        GameGlobal.OnBossScene -= Boss;
    }

    void Started() { _events.Add("start"); }
    void Ended(bool win) { _events.Add("end " + win); }
    void Fighting() { _events.Add("fighting " + GameGlobal.m_bFighting); }
    void Face() { _events.Add("face " + GameGlobal.m_bFace); }
    void Boss() { _events.Add("boss"); }

    [Fact]
    public void BattleStartsAndEndsWithItsEvents()
    {
        GameGlobal.OnStartBattle();
        Assert.True(GameGlobal.m_bIsBattling);
        GameGlobal.m_bFighting = true;
        GameGlobal.OnEndBattle(true);

        Assert.False(GameGlobal.m_bIsBattling);
        // Ending while fighting first raises the fighting event with false.
        Assert.Equal(new[] { "start", "fighting True", "fighting False", "end True" }, _events);
    }

    [Fact]
    public void StartingABattleRaisesNoFightingEvent()
    {
        GameGlobal.m_bFighting = true;
        GameGlobal.m_bFightIsFail = true;
        GameGlobal.OnStartBattle();

        Assert.False(GameGlobal.m_bFighting);
        Assert.True(GameGlobal.m_bFightIsFail);
        // OnStartBattle clears m_bFighting without raising OnChangeFighting and leaves
        // m_bFightIsFail set.
        Assert.Equal(new[] { "fighting True", "start" }, _events);
    }

    [Fact]
    public void FightingRaisesItsEventOnAChangeAndClearsTheFailureWhenItStarts()
    {
        GameGlobal.m_bFightIsFail = true;
        // Already false, so there is no event and the failure stays.
        GameGlobal.m_bFighting = false;
        Assert.True(GameGlobal.m_bFightIsFail);

        GameGlobal.m_bFighting = true;
        // The second true is no change and raises nothing.
        GameGlobal.m_bFighting = true;
        Assert.False(GameGlobal.m_bFightIsFail);
        Assert.Equal(new[] { "fighting True" }, _events);
    }

    [Fact]
    public void FaceRaisesItsEventOnlyOnAChange()
    {
        // Toggled from whatever an earlier test left, so the first assignment is surely a change.
        bool face = !GameGlobal.m_bFace;
        GameGlobal.m_bFace = face;
        GameGlobal.m_bFace = face;

        Assert.Equal(new[] { "face " + face }, _events);
    }

    [Fact]
    public void BossRaisesItsEventOnEachAssignmentOfTrue()
    {
        GameGlobal.m_bBoss = true;
        GameGlobal.m_bBoss = true;
        // False raises nothing.
        GameGlobal.m_bBoss = false;

        Assert.Equal(new[] { "boss", "boss" }, _events);
    }
}
