/*
 * Holds game state as static fields and properties shared by every script, with no per-instance
 * data. OnStartBattle and OnEndBattle reset the battle flags and then raise their events. The
 * m_bFace, m_bFighting and m_bBoss setters store the new value and notify subscribers. Handlers
 * added to these static events stay referenced until they unsubscribe.
 */
using System;
using UnityEngine;

public class GameGlobal : MonoBehaviour
{
    public static SkeletonAnimation m_aniScarecrow;

    public GameGlobal()
    {
    }

    public static bool m_bLogingGame = false; //命令行启动游戏
    public static bool m_bPlayerDead = false;
    public static bool m_bUncontrollable = false; //让玩家无法控制
    public static bool m_bDrama = false;                    //剧情演出中

    //当前地图名称
    public static string m_strSceneName = String.Empty;
    public static bool m_bMap = false;                              //正在转卡场景中
    public static int m_iPos = 0;                             //上次所在15个窗口位置
    public static bool m_bCameraMove = false;                          //镜头移动中
    public static bool m_bBossWaitTalk = false;
    public static int m_iStageID = 0;	//当前主线关卡
    public static int m_iChapterID = 0;	//当前章编号
    public static int m_iStageIndex = 0;  //当前章内小场景索引
    public static int m_iBossRewardID = 0; //击败boss奖励编号
    public static bool m_bNotMove = false;                          //不再移动
    public static bool m_bKoDown = false;
    public static int m_iCombo = 0;

    public static int m_iMovePointIndex = 0;
    public static float m_fAddSchedule = 0;

    public static bool m_bMoveScene = false;
    public static string m_sKillBossMovieEventID = String.Empty;
    public static bool m_bPlayMovie = false;
    public static bool m_bUseItem = false;
    public static bool m_bHadCreateBoxMonster = false;
    public static bool m_bFightIsFail = false;
    public static bool m_bCantHurt = false;
    public static bool m_bChanging = false;
    public static bool m_bUIEffect = false;
    public static bool m_bCantTouchOpenUI = false;
    public static bool m_bInTower = false;
    public static bool m_bWin = false;
	public static bool m_bTimeOut = false;

    public static bool m_bOpenBossIllustration = false;
    public static bool m_bGamePassReturnToStart = false;
    public static bool m_bChangeBigSkill = false;

    public static bool m_bLeave = false;
    public static bool m_bTwoBoss = false;
    public static int m_iSecondBossID = 0;
    public static int m_iBossAmount = 0;
    public static bool m_bOneTalk = false;
	public static string m_strNpcName = String.Empty;

    public static event Action<bool> OnEndBattleEvent; 
    public static event Action OnStartBattleEvent;

	public static bool m_bChangeSceneDown = false;

	public static bool m_bChangeModelJump = false;

	public static bool m_bChangeModel = false;
    /// <summary>
    /// Only OnStartBattle and OnEndBattle can change this, because the setter is private.
    /// </summary>
    public static bool m_bIsBattling { get; private set; }
	public static bool m_bOnMoveTerraceSkill = false;

	
	/// <summary>
	/// Both flags are cleared before OnEndBattleEvent runs, so handlers already see the battle as
	/// over. Going through the m_bFighting property also raises OnChangeFighting first, but only if
	/// it was true.
	/// </summary>
	public static void OnEndBattle(bool win)
    {
        m_bIsBattling = false;
        m_bFighting = false;
	
		if(OnEndBattleEvent!=null)
		{
			OnEndBattleEvent(win);	
		}
    }

    public static void OnStartBattle()
    {
        m_bOpenBossIllustration = false;
        // This writes the backing field directly, so OnChangeFighting is not raised here and
        // m_bFightIsFail is left unchanged.
        _bFighting = false;
        m_bIsBattling = true;
        m_bHadCreateBoxMonster = false;
		
		if(OnStartBattleEvent!=null)
		{
			OnStartBattleEvent();	
		}
    }

    /// <summary>
    /// This starts as false and the setter only assigns bool values, so the getter's .Value always
    /// has a value.
    /// </summary>
    static bool? _bFace = false;

    public static event Action OnHeroChangeFace;

    public static bool m_bFace
    {
        get
        {
            return _bFace.Value;
        }
        set
        {
            // Assigning the current value returns early, so OnHeroChangeFace fires only on a real
            // change, such as false to true.
            if (_bFace != null && _bFace.Value == value) return;
            _bFace = value;
           
            if (OnHeroChangeFace != null)
                OnHeroChangeFace();
        }
    }

    static bool _bFighting = false;
    public static event Action OnChangeFighting;
    public static bool m_bFighting
    {
        get
        {
            return _bFighting;
        }
        set
        {
            // A write that matches the current value raises no event and leaves m_bFightIsFail
            // alone.
            if (_bFighting == value) return;
            _bFighting = value;
            // Entering the fighting state clears the fail flag left over from an earlier fight.
            if (_bFighting)
            {
                m_bFightIsFail = false;
            }
            if (OnChangeFighting != null)
                OnChangeFighting();
        }
    }


    static bool _bBoss = false;
    public static event Action OnBossScene;
    public static bool m_bBoss
    {
        get
        {
            return _bBoss;
        }
        set
        {
            // There is no equality check here, so every assignment of true raises OnBossScene,
            // even if the flag was already true. Assigning false raises nothing.
            _bBoss = value;
            if (_bBoss && OnBossScene != null)
                OnBossScene();
        }
    }
}
