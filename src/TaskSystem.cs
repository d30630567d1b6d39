/*
 * Runs the task window: four scripted tutorial tasks read from Google2u.DB_Tasks, then an endless
 * series of generated goals (open boxes, tap, mine coins, unbox hyperbits, own investments,
 * upgrade the BitMiner, reinvest, time travel) paying coin blasts, tap buffs, hyperbits or coins.
 * _highestTaskCompleted counts finished tasks, and once it reaches 3 CheckNextTask stops reading
 * table rows and calls SpawnRandomTask. Each task moves through stages via ProcessTask, which
 * saves the stage minus one so a generated task can be rebuilt from MySettings after a restart.
 * CheckTaskComplete, which is public and is also called by the tutorial tasks, leads to
 * ShowComplete; window clicks or OnCollect then reach CompleteTask, which pays the reward and
 * schedules the next task. _hbReward and _tapReward are static and are wiped by RewardInfoReset,
 * so values needed later are copied first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using Holoville.HOTween;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class TaskSystem : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake to the instance that last woke.
    /// </summary>
    public static TaskSystem Instance;
    /// <summary>
    /// -1 means no task finished. Values 0 to 2 are tutorial progress, and 3 or more means the
    /// tutorial is over, which every Allow* gate and every analytics call tests. It is persisted
    /// under SaveKeys.highestTaskCompleted.
    /// </summary>
    public static int _highestTaskCompleted = -1;
    public UILabel _LabelContents;
    public UISprite _sprBG;
    public UISprite _sprHandPoint;
    public UISprite _sprHandTap;
    public UISprite _sprCheck;
    public GameObject _goParent;
    public GameObject _goRewardSpawnPoint;
    public GameObject _goTaskParent;
    public GameObject WindowFG;
    public UILabel _LabelTask;
    public UILabel _LabelTaskTitle;
    public UILabel _LabelReward;
    public UISprite _sprCoin;
    public UISprite _sprHyperbit;
    public GameObject _tutorialInvestmentsApp;
    public GameObject _tutorialInvestmentsLottery;
    public GameObject _tutorialUpgradesApp;
    public GameObject _tutorialUpgradesBitminer;
    public GameObject _tutorialUpgradesUpgrade;
    public UIScrollView _tutorialInvestmentsScroll;
    public UIScrollView _tutorialUpgradesScroll;
    public UIButton _ButtonTaskComplete;
    public GameObject badge;

    /// <summary>
    /// Numeric _ID of the current row. ProcessTask dispatches on it, and 100 marks every generated
    /// task.
    /// </summary>
    private int _currentTaskID = -1;
    /// <summary>
    /// Stage within the current task, raised by ProcessTask and saved as stage minus one. -1 means
    /// no task in progress. A saved value of 0 or more makes SpawnRandomTask resume the stored
    /// generated task instead of rolling a new one.
    /// </summary>
    private int _currentTaskStage = -1;
    /// <summary>
    /// Row for the current task, read from the table for tutorial tasks and built in code for
    /// generated ones. RewardInfoSet and Click_Window read its reward and text fields.
    /// </summary>
    private Google2u.DB_TasksRow _currentTaskRow;
    /// <summary>
    /// Goal kind that CheckTaskComplete switches on. none means no active goal, which lets
    /// CheckNeedNewTask roll a new one.
    /// </summary>
    public static TaskGoalType _goalType;
    [System.NonSerialized]
    public TaskWindowState _windowState;
    /// <summary>
    /// Goal kinds the generator cycles through, walked by _currentRandomType.
    /// </summary>
    private List<TaskGoalType> _randomTypes = new List<TaskGoalType>();
    /// <summary>
    /// Investment counted by the investment goal; the tutorial sets it to the first investment.
    /// </summary>
    private InvestmentEntry _ieGoal;
    /// <summary>
    /// Goal count shown to the player: boxes, taps, hyperbits or investments to own, the target era
    /// number for time travel, or the reinvest count to reach.
    /// </summary>
    public static int _goalTotal;
    /// <summary>
    /// Coin goal for the coins and mineCoins kinds, compared with current BTC or with the tap task
    /// counter.
    /// </summary>
    private System.Numerics.BigInteger _goalCoinAmt = 0;
    /// <summary>
    /// Absolute stat value to reach for boxes, taps and hyperbits: the stat at spawn time plus
    /// _goalTotal, so progress made before the task does not count.
    /// </summary>
    private long _goalTotalBig;
    /// <summary>
    /// 5 or 10 for the tap and mineCoins kinds; 10 when the goal was doubled, which selects
    /// CoinBlast2.
    /// </summary>
    private int _goalRewardTier;
    /// <summary>
    /// Reward rolled for a generated task. Its name is passed into the task row, where
    /// RewardInfoSet matches it as TapX or CoinBlast.
    /// </summary>
    public enum RewardType
    {
        none,
        TapX1,
        TapX2,
        CoinBlast1,
        CoinBlast2
    }
    private RewardType _goalRewardType;
    /// <summary>
    /// Target BitMiner version, compared with the current software version.
    /// </summary>
    private float _goalVersion;
    /// <summary>
    /// Hyperbits paid on completion, parsed from the row in RewardInfoSet and cleared by
    /// RewardInfoReset.
    /// </summary>
    public static int _hbReward;
    /// <summary>
    /// Fixed coin amount parsed from a numeric reward field.
    /// </summary>
    private BigInteger _biReward = 0;
    /// <summary>
    /// Coin blast count, taken from GameVars for CoinBlast1 or CoinBlast2.
    /// </summary>
    private int _coinBlast;
    /// <summary>
    /// Cursor into _randomTypes.
    /// </summary>
    private int _currentRandomType = 0;
    /// <summary>
    /// Tap buff multiplier. When it is above zero it takes priority over every other reward in
    /// CompleteTask.
    /// </summary>
    public static int _tapReward;
    /// <summary>
    /// Reward category reported to analytics. Each reporting method maps it onto
    /// QuamefenRewardType.
    /// </summary>
    public enum TasksAnalyticsRewardType
    {
        hyperbits,
        coinblast1,
        coinblast2,
        tapx1,
        tapx2,
        bicoins
    }
    /// <summary>
    /// In-memory copy of the saved badge flag. CheckNeedNewTask only generates a task while it is
    /// true.
    /// </summary>
    public static bool _TaskBadgeVisible;

    /// <summary>
    /// Click catcher attached to the object the tutorial hand points at. TutorialForceClickCR
    /// destroys the previous one first, so at most one exists.
    /// </summary>
    private TutorialClick _tutClick;

    /// <summary>
    /// Buttons that TutorialForceClickCR switched off, so TutorialResetButtons re-enables only
    /// those and leaves already disabled buttons alone.
    /// </summary>
    private List<UIButton> _lDisabledButtons = new List<UIButton>();
    /// <summary>
    /// True while AnimateTextCR is typing. A click clears it so the whole text appears at once.
    /// </summary>
    private bool _bAnimatingText = false;

    /// <summary>
    /// Filled by RewardInfoSet and sent with every TrackTask call.
    /// </summary>
    public TasksAnalyticsRewardType analyticsRewardType;
    public int analyticsRewardAmount;
    void Awake()
    {
        Instance = this;
        PanelMain.Instance.SettingsInit();
        // Both values are restored before Start, so later calls to CheckNextTask and
        // SpawnRandomTask see the saved progress.
        _highestTaskCompleted = MySettings.Load(SaveKeys.highestTaskCompleted, -1);
        _currentTaskStage = MySettings.Load(SaveKeys.taskStageCompleted, -1);
        // The window stays hidden until WindowOn shows it.
        _goParent.SetActive(false);

        _randomTypes.Add(TaskGoalType.investment);
        _randomTypes.Add(TaskGoalType.bitminer);
        _randomTypes.Add(TaskGoalType.boxes);
        _randomTypes.Add(TaskGoalType.mineCoins);
        _randomTypes.Add(TaskGoalType.taps);
        _randomTypes.Add(TaskGoalType.hyperbits);
        _randomTypes.Add(TaskGoalType.Reinvest);
        // Shuffled here and again in SpawnRandomTaskActual each time the cursor wraps, so every
        // kind is drawn once per pass before the order changes.
        _randomTypes.Shuffle();

        // Skip tutorial on desktop players
		if(Application.platform == RuntimePlatform.WindowsPlayer || 
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			// Skip tutorial
			SkipTutorial();
		}

    }

    /// <summary>
    /// Treats the tutorial as done, reloads the saved stage so an in-progress generated task is
    /// resumed, then shows the next task.
    /// </summary>
    public void OnEraChange()
    {
        SkipTutorial();
        _currentTaskStage = MySettings.Load(SaveKeys.taskStageCompleted, -1);
        CheckNextTask();
    }

    void Start()
    {
        // The badge flag is read in Start; BadgeEnable writes the same value back and sets the
        // badge object.
        _TaskBadgeVisible = MySettings.Load(SaveKeys.taskBadgeVisible, false);
        BadgeEnable(_TaskBadgeVisible);
    }

    public void Event_OnPressDown()
    {
        // Presses that come before the idle timer passes GameVars.MinTimeIgnoreFastTaps are
        // ignored, so a press made during rapid tapping does not advance the window.
        if (PanelMain.Instance._timeIdleTimer > GameVars.MinTimeIgnoreFastTaps)
        {
            Click_Window();
        }
    }

    public void Click_Window()
    {
        // First jump to finish current typing animation, if its currently typing
        if (_bAnimatingText)
        {
            // A click during typing only ends the animation. AnimateTextCR sees the flag, prints
            // the full text and stops, and this click does not advance the state.
            _bAnimatingText = false;
            return;
        }

        SoundManager.PlaySound(SoundName.UIClickTap2, 1f, 1f);
        // State machine: task or tutorial moves to the next stage; complete shows _RewardText1;
        // rewardtext then shows _RewardText2; an empty text at either step goes straight to
        // CompleteTask.
        switch (_windowState)
        {
            case TaskWindowState.task:
            case TaskWindowState.tutorial:
                ProcessTask();
                break;
            case TaskWindowState.complete:
                if (string.IsNullOrEmpty(_currentTaskRow._RewardText1))
                {
                    CompleteTask();
                }
                else
                {
                    ShowRewardText(_currentTaskRow._RewardText1);
                }
                break;
            case TaskWindowState.rewardtext:
                if (string.IsNullOrEmpty(_currentTaskRow._RewardText2))
                {
                    CompleteTask();
                }
                else
                {
                    ShowRewardText2(_currentTaskRow._RewardText2);
                }
                break;
            case TaskWindowState.rewardtext2:
                CompleteTask();
                break;
            default:
                break;
        }
    }

    public void SkipTutorial(bool bCheckNextTask = false)
    {
        // Returns early once the count is 3 or more, so repeated calls (desktop start, every era
        // change) do not fire OnTutorialComplete again.
        if (_highestTaskCompleted >= 3)
        {
            return;
        }

        _highestTaskCompleted = 3;
        MySettings.Save(SaveKeys.highestTaskCompleted, _highestTaskCompleted);

        // Awake and OnEraChange leave this false; OnEraChange calls CheckNextTask itself after
        // reloading the stage.
        if (bCheckNextTask)
        {
            CheckNextTask();
        }

        PanelMain.Instance.OnTutorialComplete(true);
    }

    /// <summary>
    /// Forgets the in-progress task so the next spawn rolls a new one. The stored goal settings
    /// remain, but SpawnRandomTask ignores them while the stage is -1.
    /// </summary>
    public void OnResetGame()
    {
        D.Log("Task Reset Game: Resetting Current Task");
        _currentTaskStage = -1;
        MySettings.Save(SaveKeys.taskStageCompleted, _currentTaskStage);
        RewardInfoReset();
    }

    public void SkipTask()
    {
        D.Log("Skipping Task");
        // Same mapping as in CompleteTask, FinishTaskCreation and ShowComplete: hyperbits become
        // Hyperbit, both tap tiers become TapBuff, and everything else becomes CoinBlast.
        var analTaskRewardType = QuamefenRewardType.CoinBlast;
        switch (analyticsRewardType)
        {
            case TasksAnalyticsRewardType.hyperbits:
                analTaskRewardType = QuamefenRewardType.Hyperbit;
                break;
            case TasksAnalyticsRewardType.coinblast1:
                analTaskRewardType = QuamefenRewardType.CoinBlast;
                break;
            case TasksAnalyticsRewardType.coinblast2:
                analTaskRewardType = QuamefenRewardType.CoinBlast;
                break;
            case TasksAnalyticsRewardType.tapx1:
                analTaskRewardType = QuamefenRewardType.TapBuff;
                break;
            case TasksAnalyticsRewardType.tapx2:
                analTaskRewardType = QuamefenRewardType.TapBuff;
                break;
            case TasksAnalyticsRewardType.bicoins:
                analTaskRewardType = QuamefenRewardType.CoinBlast;
                break;
            default:
                break;
        }
        // Tutorial tasks are never reported.
        if(_highestTaskCompleted >= 3)
            QuamefenAnalytics.instance.TrackTask(EraManager.currentEra, _goalType, "skipped", analTaskRewardType, analyticsRewardAmount);
        // With the stage at -1, the CheckNextTask that runs one second later does not resume the
        // saved task. After the tutorial, SpawnRandomTaskActual then rolls a kind different from
        // the skipped one.
        _currentTaskStage = -1;
        StartCoroutine(CheckNextTaskCR(1f));
    }


    /// <summary>
    /// All four gates below open once the tutorial count reaches 3.
    /// </summary>
    public bool AllowRandomEvents()
    {
        if (_highestTaskCompleted >= 3)
        {
            return true;
        }

        return false;
    }

    public bool AllowItems()
    {
        if (_highestTaskCompleted >= 3)
        {
            return true;
        }

        return false;
    }

    public bool isTutorialComplete()
    {
        if (_highestTaskCompleted >= 3)
        {
            return true;
        }

        return false;
    }

    public bool AllowDailySpin()
    {
        if (_highestTaskCompleted >= 3)
        {
            return true;
        }

        return false;
    }


	private void CompleteTask(GameObject _goSpawnPoint = null)
	{
		// Slides the window away without changing _windowState.
		AnimateOff ();
		// The count rises before the analytics below, so they see the task just finished: the
		// first finish gives 0 and the fourth gives 3.
		_highestTaskCompleted++;
		D.Log("_highestTaskCompleted: " + _highestTaskCompleted);
		// Increment tasks completed
		PanelMain.Instance._StatTasksCompleted++;
		// Record the task completion stat
		MySettings.Save(SaveKeys.statTasksCompleted, PanelMain.Instance._StatTasksCompleted);
        // Track task Completion
        var analTaskRewardType = QuamefenRewardType.CoinBlast;
        switch (analyticsRewardType){
            case TasksAnalyticsRewardType.hyperbits:
                analTaskRewardType = QuamefenRewardType.Hyperbit;
                break;
            case TasksAnalyticsRewardType.coinblast1:
                analTaskRewardType = QuamefenRewardType.CoinBlast;
                break;
            case TasksAnalyticsRewardType.coinblast2:
                analTaskRewardType = QuamefenRewardType.CoinBlast;
                break;
            case TasksAnalyticsRewardType.tapx1:
                analTaskRewardType = QuamefenRewardType.TapBuff;
                break;
            case TasksAnalyticsRewardType.tapx2:
                analTaskRewardType = QuamefenRewardType.TapBuff;
                break;
            case TasksAnalyticsRewardType.bicoins:
                analTaskRewardType = QuamefenRewardType.CoinBlast;
                break;
            default:
                break;
        }
        // Reported only after the tutorial. The fourth tutorial task is itself reported, because
        // the count is already 3 here.
        if(_highestTaskCompleted >= 3)
		    QuamefenAnalytics.instance.TrackTask(EraManager.currentEra, _goalType, "collected", analTaskRewardType, analyticsRewardAmount);
        
        //track tutorial advancement
        if(!PanelMain.Instance.tutorialCompleted){
            // Finishing the second, third and fourth tasks reports the 50 BTC, 200 BTC and first
            // BitMiner tutorial steps.
            switch (_highestTaskCompleted)
            {
                case 0:
                    break;
                case 1:
                    QuamefenAnalytics.instance.CompleteTutorialStep(QuamefenTutorialStep.Mine_50_Btc);
                    break;
                case 2:
                    QuamefenAnalytics.instance.CompleteTutorialStep(QuamefenTutorialStep.Mine_200_Btc);
                    break;
                case 3:
                    QuamefenAnalytics.instance.CompleteTutorialStep(QuamefenTutorialStep.Buy_1st_Bitminer);
                    break;
                default:
                    break;
            }
            
        }

        // Fires only on the step to 3; SkipTutorial covers the skipped route.
        if (_highestTaskCompleted == 3)
        {
            PanelMain.Instance.OnTutorialComplete(false);
        }
        
		MySettings.Save(SaveKeys.highestTaskCompleted, _highestTaskCompleted);
		// Stage saved as -1 so a restart does not resume the task just collected.
		MySettings.Save(SaveKeys.taskStageCompleted, -1);
        GameObject spawnpoint;
        // OnCollect passes the app's collect button so the reward spawns there; otherwise the
        // window's spawn point is used.
        if (_goSpawnPoint != null) spawnpoint = _goSpawnPoint;
        else spawnpoint = _goRewardSpawnPoint;


		if(_tapReward > 0)
		{
			// Spawn buff timer for tap buff
			var tapTempSave = _tapReward;

			var msg = string.Format("You will receive {0} TIMES your current Per Tap value for the next {1} seconds!", _tapReward, GameVars.TaskTapSeconds);
			SoundManager.PlaySound(SoundName.fanfare2, 1f, 1f);
			PopupWindow.Instance.Show(PopupWindowStyle.NoSkip, "TASK REWARD", msg, "IconEvent-TapSpeedUp", "SKIP", string.Empty, "START!", (btnID, btnStr) =>
				{
					// Only button 3 starts the buff; any other answer does nothing here.
					if (btnID == 3)
					{
						// Close the phone if it is open
						if (SmartPhone.Instance.isPhoneOpen)
						{
							SmartPhone.Instance.ClosePhone();
						}

						// Start Tap Buff
						PanelMain.Instance.BuffStartTap(GameVars.TaskTapSeconds, tapTempSave);
					}
				}
			);
		}
		else if(_hbReward > 0)
		{
			// A time travel reward is not spawned now. The amount is stored in
			// PanelMain._OnEraChangeHBAward instead.
			if (_goalType == TaskGoalType.TimeTravel)
			{
				PanelMain._OnEraChangeHBAward = _hbReward;
			}
			else
			{
				// Otherwise the reward priority is hyperbits, then a fixed coin amount, then a
				// coin blast of _coinBlast coins.
				PanelMain.Instance.SpawnCoin(CoinSourceType.TaskComplete, PanelMain.SpawnMode.spawnHyperbit, _hbReward, spawnpoint);
			}
		}
		else if(_biReward > 0)
		{
			PanelMain.Instance.SpawnCoin(CoinSourceType.TaskComplete, PanelMain.SpawnMode.spawnCoinValue, 0, spawnpoint ,_biReward);
		}
		else
		{
			PanelMain.Instance.SpawnCoin(CoinSourceType.TaskComplete, PanelMain.SpawnMode.spawnCoins, _coinBlast, spawnpoint);
		}

		_currentTaskStage = -1;

		// Reset the reward info only when no spawn point was passed in.
		if (_goSpawnPoint == null)
		{
            // Skipped for OnCollect; the delayed CheckNextTask still calls RewardInfoReset, so the
            // app keeps the reward labels until then.
            RewardInfoReset();

		}



        // Special Task Completion
        if (_highestTaskCompleted == 2)
        {
            // First Task Session Completed, Reset the current Task
            
            ResetTask();
            // After the second tutorial task, the reward info and window state are cleared and the
            // AppFreeStuff push prompt runs. The next task waits 2 seconds if the callback reports
            // 1, otherwise 1 second.
            AppFreeStuff.Instance.StartPushEnable(delegate (int result)
            {
               

                if (result == 1)
                {
                    StartCoroutine(CheckNextTaskCR(2f));
                }
                else
                {
                    StartCoroutine(CheckNextTaskCR(1f));
                }
            });

        }
        else
        {
            // Usual case: the next task appears 0.1 seconds later, while AnimateOff is still
            // running.
            StartCoroutine(CheckNextTaskCR(0.1f));
        }

    }

    /// <summary>
    /// Clears the reward labels and window state without touching the stage or the goal.
    /// </summary>
    void ResetTask()
    {
        RewardInfoReset();
        _windowState = TaskWindowState.none;
    }


    /// <summary>
    /// Delays CheckNextTask; every deferred move to the next task goes through here.
    /// </summary>
    IEnumerator CheckNextTaskCR(float delay = 1f)
	{
		yield return new WaitForSeconds(delay);
		CheckNextTask();
	}



	/// <summary>
	/// Window state is cleared first, so the new task's WindowOn and CheckTaskComplete both start
	/// from none.
	/// </summary>
	public void CheckNextTask()
	{
		RewardInfoReset();
		_windowState = TaskWindowState.none;

		if (_highestTaskCompleted >= 3)
        {
            // Era 1 completed
            SpawnRandomTask();
        }
		else
		{
            // Tutorial rows are read by index _highestTaskCompleted + 1, which is 0 when no task
            // is done and 3 at most, so the table needs at least four rows.
            _currentTaskRow = Google2u.DB_Tasks.Instance.Rows[_highestTaskCompleted + 1];
            _currentTaskID = int.Parse(_currentTaskRow._ID);
            ProcessTask();
        }
		
	}

	/// <summary>
	/// Scales a maximum goal by progress. The larger of the highest owned investment's level minus
	/// 1 and the BitMiner version is divided by 10 and capped at 1. Example: a level 7 investment
	/// and version 2.0 give 6, so ScaleTask(25) returns 15; a check of 10 or more returns 25
	/// itself.
	/// </summary>
	private double ScaleTask(double dMaxAt10)
	{
		// Determine current highest investment
		InvestmentEntry ieHighest = null;
		// Keeps the last entry with qty above zero, so list order decides which investment counts
		// as highest.
		foreach (var ie in GameDB.Instance._dbInvestments)
		{
			if (ie.qty > 0)
			{
				ieHighest = ie;
			}
		}
		int currentLevel = 0;
		if (ieHighest != null)
		{
			currentLevel = ieHighest.level - 1;
		}

		double currentCheck = System.Math.Max(currentLevel, PanelMain.Instance._softwareVersion.Version);

		double dScale = currentCheck / 10;
		// Returns exactly dMaxAt10 at full scale, and the spawners test for that value to offer a
		// doubled goal.
		if (dScale >= 1)
		{
			return dMaxAt10;
		}

		return dMaxAt10 * dScale;
	}

	private void SpawnBoxTask(bool bResume)
	{
		// bResume rebuilds the goal from the fields SpawnRandomTask loaded; otherwise a new goal
		// is rolled. Both paths share the reward roll and row creation below.
		if (bResume)
		{
			long lValue = _goalTotalBig - PanelMain.Instance._StatBoxesOpen;
			// A resumed goal is rejected when it is unset or when more than 50 boxes remain, 50
			// being the largest new goal.
			if (_goalTotal < 1 || _goalTotalBig < 1 || lValue > 50)
			{
				D.LogW("SpawnBoxTask: Error Resuming, Resetting {0}, {1}, {2}", _goalTotal, _goalTotalBig, lValue);
				SpawnTaskReset("error resuming box task");
				return;
			}
		}
		else
		{
			_goalType = TaskGoalType.boxes;

			// Between 25 and 50
			_goalTotal = (int)System.Math.Round(ScaleTask(25));
			// At full scale only, the goal doubles to 50 half the time, which then earns
			// CoinBlast2 below.
			if (_goalTotal == 25)
			{
				if (Random.Range(0, 2) == 1)
				{
					_goalTotal = 50;
				}
			}
			// The target is an absolute count of opened boxes.
			_goalTotalBig = PanelMain.Instance._StatBoxesOpen + _goalTotal;
		}

		// Pick a random amount tier
		if (_goalRewardType == RewardType.none)
		{
			if (_goalTotal > 25)
			{
				_goalRewardType = RewardType.CoinBlast2;
			}
			else
			{
				_goalRewardType = RewardType.CoinBlast1;
			}

			_goalRewardType = CheckTapBuffReward(_goalRewardType);
		}

		if (GameVars.Instance.DebugFastTasks && !bResume)
		{
			// Debug: one more box finishes the task.
			_goalTotalBig = PanelMain.Instance._StatBoxesOpen + 1;
		}

		var str = string.Format("Open {0} Boxes", _goalTotal);
		// Generated tasks share ID 100, which routes ProcessTask to StartGeneratedTask. The reward
		// type's name goes into the row for RewardInfoSet to match.
		_currentTaskRow = new Google2u.DB_TasksRow("ID_100", "100", str, _goalRewardType.ToString(), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
		_currentTaskID = int.Parse(_currentTaskRow._ID);
		FinishTaskCreation();
	}

	private void SpawnTimeTravelTask(bool bResume)
	{
		// _goalTotal holds the target era as an int cast to GameEra. The reward is 1 hyperbit, and
		// no coin reward is set.
		if (bResume)
		{
			if (_goalTotal < 1)
			{
				D.Log("TASKTimeTravel: Error Resuming, Resetting");
				_currentTaskStage = -1;
				StartCoroutine(SpawnRandomTaskCR());
				return;
			}
		}
		else
		{
			_goalType = TaskGoalType.TimeTravel;

			do
			{
				// Rolls 1 to 4, since the upper bound is excluded, until the result differs from
				// the current era.
				_goalTotal = Random.Range(1, 5);
			} while (_goalTotal == (int) EraManager.currentEra);
            
        }
		
		_hbReward = 1;
        var str = string.Format("Time Travel to\n{0} Era", EraManager.GetFriendlyName((GameEra)_goalTotal));
		
		// The hyperbit amount goes into the row, and RewardInfoSet parses it back into _hbReward.
		_currentTaskRow = new Google2u.DB_TasksRow("ID_100", "100", str, string.Empty, _hbReward.ToString(), string.Empty, string.Empty, string.Empty, string.Empty);
		_currentTaskID = int.Parse(_currentTaskRow._ID);
		FinishTaskCreation();
	}


    private void SpawnReinvestTask(bool bResume)
    {
        if (bResume)
        {
            if (_goalTotal < 1)
            {
                D.Log("TASKReinvest: Error Resuming, Resetting");
                _currentTaskStage = -1;
                StartCoroutine(SpawnRandomTaskCR());
                return;
            }
        }
        else
        {
            _goalType = TaskGoalType.Reinvest;
            // The goal is one reinvest beyond the current count, compared in CheckTaskComplete
            // with _StatReinvests.
            _goalTotal = PanelMain.Instance._StatReinvests + 1;
            
        }

        // The reward shrinks as reinvests grow: 0 reinvests pay 5, 3 pay 2, and 4 or more pay 1.
        // It is recomputed from the current count on resume.
        _hbReward = Mathf.Max(5 - PanelMain.Instance._StatReinvests, 1);
        var str = string.Format("Reinvest", string.Empty);

        _currentTaskRow = new Google2u.DB_TasksRow("ID_100", "100", str, string.Empty, _hbReward.ToString(), string.Empty, string.Empty, string.Empty, string.Empty);
        _currentTaskID = int.Parse(_currentTaskRow._ID);
        FinishTaskCreation();
    }
    private void SpawnBitminerTask(bool bResume)
	{
		if (bResume)
		{
			if (_goalVersion < 1 || _goalTotal < 1)
			{
				D.Log("TASKVer: Error Resuming, Resetting");
				_currentTaskStage = -1;
				StartCoroutine(SpawnRandomTaskCR());
				return;
			}
		}
		else
		{
			// First get how many versions we are trying to upgrade to - make sure we don't go past the largest version.
			int versionsAhead = Random.Range(0, 2);
			switch (versionsAhead)
			{
				case 0:
					_goalTotal = 1;
					break;
				case 1:
					_goalTotal = 2;
					break;
			}

			var panel = PanelMain.Instance;
			
			// Clamps to the versions left above the current one. Example: with 10 versions and
			// current id 8 the goal becomes 1; at id 9 it becomes 0 and a different task is
			// rolled.
			_goalTotal = Mathf.Min(_goalTotal, panel._ControllerGameDB._dbVersions.Count - panel._softwareVersion.id - 1);
			if (_goalTotal < 1 || panel._softwareVersion.id + _goalTotal >= panel._ControllerGameDB._dbVersions.Count)
			{
				D.Log("TASKS: highest version already owned, resetting");
				_currentTaskStage = -1;
				StartCoroutine(SpawnRandomTaskCR());
				return;
			}
			// The target is that entry's Version, which CheckTaskComplete compares with the
			// current one.
			SoftwareEntry se = panel._ControllerGameDB._dbVersions[panel._softwareVersion.id + _goalTotal];
			_goalVersion = se.Version;
			_goalType = TaskGoalType.bitminer;
		}

		// Pick a random tier
		if (_goalRewardType == RewardType.none)
		{
			// One version ahead earns CoinBlast1 and two earn CoinBlast2; a one-in-five roll may
			// then turn either into a tap buff.
			switch (_goalTotal)
			{
				case 1:
					_goalRewardType = RewardType.CoinBlast1;
					break;
				case 2:
					_goalRewardType = RewardType.CoinBlast2;
					break;
				case 3:
					_goalRewardType = RewardType.CoinBlast2;
					break;
			} // close switch


			_goalRewardType = CheckTapBuffReward(_goalRewardType);
		} // close if

		// F1 prints one decimal, for example v.1.3.
		var str = string.Format("Upgrade BitMiner to v.{0:F1}", _goalVersion);
		_currentTaskRow = new Google2u.DB_TasksRow("ID_100", "100", str, _goalRewardType.ToString(), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
		_currentTaskID = int.Parse(_currentTaskRow._ID);
		FinishTaskCreation();
	}


	private void SpawnMineCoinTask(bool bResume)
	{
		// At full scale the goal is worth 300 × 7 = 2100 taps. baseGoal, 2 × 2100 + 100 = 4300
		// taps' worth, limits what a resumed task may still need.
		int baseTDamage = 7;
		int baseMax = 300 * baseTDamage;
		long baseGoal = baseMax * 2 + 100;

		if (bResume)
		{
			// Compares the coins still needed with 4300 taps at the current tap value. A larger
			// gap means the saved goal no longer fits the tap value, so it is rerolled.
			BigInteger iDiff = _goalCoinAmt - PanelMain.Instance._biTapTaskValue;
			BigInteger biGoal = 0;
            if(PanelMain.Instance._fTapValue > 0)
            {
                biGoal = new BigInteger(PanelMain.Instance._fTapValue * baseGoal);  // for debug mode, tap is such a small value, it gets lost, this gives a more sensible value
            }
            else
            {
                biGoal = PanelMain.Instance._biTapValue * baseGoal;
            }
			
			if (_goalCoinAmt < 1 || _goalRewardTier < 1 || iDiff > biGoal)
			{
				D.LogW("SpawnMineCoinTask: Error Resuming, Resetting {0}, {1}, {2}", _goalCoinAmt, _goalRewardTier, iDiff > biGoal);
				SpawnTaskReset("error resuming minecoin task");
				return;
			}
		}
		else
		{
			_goalRewardTier = 5;
			// Example: scale 0.5 gives 1050 taps' worth. At full scale the 2100 doubles to 4200
			// half the time, with tier 10.
			int dMax = (int)System.Math.Round(ScaleTask(baseMax));
			if (dMax == baseMax)
			{
				if (Random.Range(0, 2) == 1)
				{
					dMax *= 2;
					_goalRewardTier = 10;
				}
			}
            
            
            // Calculate the coin amount based on current TAP payout
            if(PanelMain.Instance._fTapValue > 0)
            {
                _goalCoinAmt = new BigInteger(PanelMain.Instance._fTapValue * dMax);
            }
            else
            {
                _goalCoinAmt = PanelMain.Instance._biTapValue * dMax;
            }
			
			// The progress counter starts at zero, and CheckTaskComplete compares it with
			// _goalCoinAmt.
			PanelMain.Instance._biTapTaskValue = 0;

			_goalType = TaskGoalType.mineCoins;
		}

		// Pick a random amount tier
		if (_goalRewardType == RewardType.none)
		{
			switch (_goalRewardTier)
			{
				case 5:
					_goalRewardType = RewardType.CoinBlast1;
					break;
				case 10:
					_goalRewardType = RewardType.CoinBlast2;
					break;
			}


			_goalRewardType = CheckTapBuffReward(_goalRewardType);
		}

		if (GameVars.Instance.DebugFastTasks && !bResume)
		{
			// Debug: starts the counter at 90% of the goal. Division comes first, so 3150 becomes
			// 315 × 9 = 2835.
			PanelMain.Instance._biTapTaskValue = _goalCoinAmt / 10 * 9;
		}
		var str = string.Format("Mine {0} Bitcoins", QuameFen.SizeSuffixBig(_goalCoinAmt));
		_currentTaskRow = new Google2u.DB_TasksRow("ID_100", "100", str, _goalRewardType.ToString(), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
		_currentTaskID = int.Parse(_currentTaskRow._ID);
		FinishTaskCreation();
	}

	private void SpawnTapTask(bool bResume)
	{
		int baseTDamage = 7;
		int baseMax = 300 * baseTDamage;
		long baseGoal = baseMax * 2 + 100;

		if (bResume)
		{
			// More than 4300 taps left means the saved target is out of range, so a new task is
			// rolled.
			long iDiff = _goalTotalBig - PanelMain.Instance._StatMiningTapsAllTime;
			if (_goalTotalBig < 1 || _goalTotal < 1 || _goalRewardTier < 1 || iDiff > baseGoal)
			{
				D.LogW("SpawnTapTask: Error Resuming, Resetting {0}, {1}, {2}, {3}", _goalTotal, _goalTotalBig, _goalRewardTier, iDiff);
				SpawnTaskReset("error resuming tap task");
				return;
			}
		}
		else
		{
			_goalRewardTier = 5;
			// The same scale as the coin task, counted in taps; 2100 at full scale, doubling to
			// 4200 with tier 10 half the time.
			_goalTotal = (int)System.Math.Round(ScaleTask(baseMax));

			if (_goalTotal == baseMax)
			{
				if (Random.Range(0, 2) == 1)
				{
					_goalTotal *= 2;
					_goalRewardTier = 10;
				}
			}

			// The target is all-time taps plus the goal.
			_goalTotalBig = PanelMain.Instance._StatMiningTapsAllTime + _goalTotal;
			_goalType = TaskGoalType.taps;
		}
		

		// Pick a random amount tier
		if (_goalRewardType == RewardType.none)
		{
			switch (_goalRewardTier)
			{
				case 5:
					_goalRewardType = RewardType.CoinBlast1;
					break;
				case 10:
					_goalRewardType = RewardType.CoinBlast2;
					break;
			}

			_goalRewardType = CheckTapBuffReward(_goalRewardType);
		}

		var str = string.Format("Tap {0:N0} Times", _goalTotal);

		if (GameVars.Instance.DebugFastTasks && !bResume)
		{
			// Debug: 100 more taps finish the task, though the text built above still shows the
			// full goal.
			_goalTotalBig = PanelMain.Instance._StatMiningTapsAllTime + 100;
		}

		_currentTaskRow = new Google2u.DB_TasksRow("ID_100", "100", str, _goalRewardType.ToString(), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
		_currentTaskID = int.Parse(_currentTaskRow._ID);
		FinishTaskCreation();
	}

	/// <summary>
	/// Abandons the current roll: stage -1 stops any resume, and SpawnRandomTask rolls again after
	/// 0.2 s. Callers return right after, before building a row.
	/// </summary>
	private void SpawnTaskReset(string reason)
	{
		D.LogW("SpawnTaskReset: {0}, resetting", reason);
		_currentTaskStage = -1;
		StartCoroutine(SpawnRandomTaskCR());
	}

	private void SpawnHyperbitTask(bool bResume)
	{
		if (bResume)
		{
			// A resumed goal is rejected when it is unset or needs more than 8, the largest new
			// goal.
			long iDiff = _goalTotalBig - PanelMain.Instance._StatUnboxedHbAllTime;
			if (_goalTotal < 1 || _goalTotalBig < 1 || iDiff > 8)
			{
				D.LogW("SpawnHyperbitTask: Error Resuming, Resetting {0}, {1}, {2}", _goalTotal, _goalTotalBig, iDiff);
				SpawnTaskReset("error resuming Hb task");
				return;
			}
		}
		else
		{
			int yield = Random.Range(0, 2);
			switch (yield)
			{
				case 0:
					_goalTotal = 4;
					break;
				case 1:
					_goalTotal = 8;
					break;
			}

			// The hyperbits still unboxable before the cap limit the goal below.
			long lLeft = PanelMain.Instance._lHBCap - PanelMain.Instance._lHBCurrent;
			// Ceiling keeps any positive scale at 1 or more (scale 0.1 gives 0.4, so 1); full
			// scale gives 4, which doubles to 8 half the time.
			_goalTotal = (int)System.Math.Ceiling(ScaleTask(4));
			if (_goalTotal == 4)
			{
				if (Random.Range(0, 2) == 1)
				{
					_goalTotal *= 2;
				}
			}

			// Example: a goal of 8 with 3 left under the cap becomes 3. With none left, or a scale
			// of 0, the goal is 0 and the task is rerolled.
			_goalTotal = (int)System.Math.Min(_goalTotal, lLeft);
			if (_goalTotal < 1)
			{
				SpawnTaskReset("Not enough Hb left");
				return;
			}

			_goalTotalBig = PanelMain.Instance._StatUnboxedHbAllTime + _goalTotal;
			_goalType = TaskGoalType.hyperbits;
		}


		// Pick a random amount tier
		if (_goalRewardType == RewardType.none)
		{
			// Goals above 4 earn CoinBlast2.
			if (_goalTotal > 4)
			{
				_goalRewardType = RewardType.CoinBlast2;
			}
			else
			{
				_goalRewardType = RewardType.CoinBlast1;
			}


			_goalRewardType = CheckTapBuffReward(_goalRewardType);
		}
		
		var str = string.Format("Unbox {0:N0} Hyperbits", _goalTotal);

		if (GameVars.Instance.DebugFastTasks && !bResume)
		{
			_goalTotalBig = PanelMain.Instance._StatUnboxedHbAllTime + 1;
		}

		_currentTaskRow = new Google2u.DB_TasksRow("ID_100", "100", str, _goalRewardType.ToString(), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
		_currentTaskID = int.Parse(_currentTaskRow._ID);
		
		FinishTaskCreation();
	}


	private void SpawnInvestmentTask(bool bResume)
	{
		// The goal is to own _goalTotal of one investment in total, not that many more. It targets
		// the highest owned investment while its count is low, otherwise the next investment up.
		if (bResume)
		{
			if (_ieGoal == null || _goalTotal < 1)
			{
				D.Log("TASKInv: Error Resuming, Resetting");
				_currentTaskStage = -1;
				StartCoroutine(SpawnRandomTaskCR());
				return;
			}

		}
		else
		{
			_ieGoal = null;


			// Determine current highest investment
			InvestmentEntry ieHighest = null;
			// The last owned entry wins; with nothing owned, the first entry is used.
			foreach (var ie in GameDB.Instance._dbInvestments)
			{
				if (ie.qty > 0)
				{
					ieHighest = ie;
				}
			}
			if (ieHighest == null)
			{
				ieHighest = GameDB.Instance._dbInvestments[0];
			}


			// 0 to 4 maps to 2, 2, 4, 4, 6, so goals 2 and 4 each have a 2-in-5 chance and 6 has a
			// 1-in-5 chance.
			switch (Random.Range(0, 5))
			{
				case 0:
				case 1:
					_goalTotal = 2;
					break;
				case 2:
				case 3:
					_goalTotal = 4;
					break;
				case 4:
					_goalTotal = 6;
					break;
			}

			// qty below 1 happens only with the unowned fallback, and the first investment becomes
			// the target.
			if (ieHighest.qty < 1)
			{
				_ieGoal = ieHighest;
			}

			// Example: owning 2 of the highest and rolling 4 keeps it as target. Owning 3 and
			// rolling 4 moves to the next investment, while owning 3 and rolling 6 stays.
			if (_ieGoal == null && ieHighest.qty <= 2 && _goalTotal >= 4)
			{
				_ieGoal = ieHighest;
			}

			if (_ieGoal == null && ieHighest.qty <= 4 && _goalTotal >= 6)
			{
				_ieGoal = ieHighest;
			}

			if (_ieGoal == null)
			{
				_ieGoal = ieHighest;

				// level is one past the entry's index, so _dbInvestments[level] is the next
				// investment. The last investment has no next one, so the task is rerolled.
				if (_ieGoal.level < GameDB.Instance._dbInvestments.Count)
				{
					_ieGoal = GameDB.Instance._dbInvestments[_ieGoal.level];
				}
				else
				{
					D.Log("TASKS: highest investment already owned, resetting");
					_currentTaskStage = -1;
					StartCoroutine(SpawnRandomTaskCR());
					return;
				}
			}
			D.Log("Goal Investment: {0} Qty: {1} Goal: {2}", _ieGoal.name, _ieGoal.qty, _goalTotal);

			_goalType = TaskGoalType.investment;
		}

        // Pick a random tier
        if (_goalRewardType == RewardType.none)
        {
            // Only goals 2 and 4 map to a coin blast here.
            switch (_goalTotal)
            {
                case 2:
                    _goalRewardType = RewardType.CoinBlast1;
                    break;
                case 4:
                    _goalRewardType = RewardType.CoinBlast2;
                    break;
            }


            _goalRewardType = CheckTapBuffReward(_goalRewardType);
        }

        var str = string.Format("Own {0}\n{1}\nInvestments", _goalTotal, _ieGoal.name);
        // A goal above 4, which can only be 6, pays 2 hyperbits with an empty coin field instead
        // of the rolled reward.
        if (_goalTotal > 4)
            _currentTaskRow = new Google2u.DB_TasksRow("ID_100", "100", str, string.Empty, "2", string.Empty, string.Empty, string.Empty, string.Empty);
        else
            _currentTaskRow = new Google2u.DB_TasksRow("ID_100", "100", str, _goalRewardType.ToString(), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

		_currentTaskID = int.Parse(_currentTaskRow._ID);
		FinishTaskCreation();


	}


	/// <summary>
	/// Shared tail of every spawner. It saves the goal so a restart can resume it, then ProcessTask
	/// fills the reward info and moves the stage, then the start is reported. The analytics mapping
	/// must come after ProcessTask, whose RewardInfoSet sets analyticsRewardType.
	/// </summary>
	private void FinishTaskCreation()
	{
		SaveGeneratedTask();
		ProcessTask();

        var analTaskRewardType = QuamefenRewardType.CoinBlast;
        switch (analyticsRewardType){
            case TasksAnalyticsRewardType.hyperbits:
                analTaskRewardType = QuamefenRewardType.Hyperbit;
                break;
            case TasksAnalyticsRewardType.coinblast1:
                analTaskRewardType = QuamefenRewardType.CoinBlast;
                break;
            case TasksAnalyticsRewardType.coinblast2:
                analTaskRewardType = QuamefenRewardType.CoinBlast;
                break;
            case TasksAnalyticsRewardType.tapx1:
                analTaskRewardType = QuamefenRewardType.TapBuff;
                break;
            case TasksAnalyticsRewardType.tapx2:
                analTaskRewardType = QuamefenRewardType.TapBuff;
                break;
            case TasksAnalyticsRewardType.bicoins:
                analTaskRewardType = QuamefenRewardType.CoinBlast;
                break;
            default:
                break;
        }

        if(_highestTaskCompleted >= 3)
		    QuamefenAnalytics.instance.TrackTask(EraManager.currentEra, _goalType, "started", analTaskRewardType, analyticsRewardAmount);
		
	}

    /// <summary>
    /// One roll in five, Random.Range(0, 5) == 1, turns CoinBlast1 into TapX1 and CoinBlast2 into
    /// TapX2; other types pass through unchanged.
    /// </summary>
    RewardType CheckTapBuffReward(RewardType type)
    {
        if (Random.Range(0, 5) == 1)
        {
            switch (type)
            {
                case RewardType.CoinBlast1:
                    return RewardType.TapX1;

                case RewardType.CoinBlast2:
                    return RewardType.TapX2;
            }
        }
        
        return type;
    }

    /// <summary>
    /// Short delay before rolling again, used by SpawnTaskReset and by the resume failures.
    /// </summary>
    IEnumerator SpawnRandomTaskCR()
	{
		yield return new WaitForSeconds(0.2f);
		SpawnRandomTask();
	}

	private void SpawnRandomTask()
	{
		_windowState = TaskWindowState.none;

		_goalType = (TaskGoalType)MySettings.Load(SaveKeys.taskGenType, (int)TaskGoalType.none);
		// With a saved stage of 0 or more and a saved goal kind, the stored goal fields are loaded
		// and the matching spawner rebuilds the task with bResume true.
		if (_currentTaskStage >= 0 && _goalType != TaskGoalType.none)
        {
            int itemID = MySettings.Load(SaveKeys.taskGenGoalItem, -1);
			// Saved item IDs are 1-based levels. -1 or out-of-range values leave _ieGoal
			// unchanged.
			if (itemID >= 1 && itemID <= GameDB.Instance._dbInvestments.Count)
			{
				_ieGoal = GameDB.Instance._dbInvestments[itemID - 1];
			}
			_goalTotal = MySettings.Load(SaveKeys.taskGenGoalTotal, -1);
			_goalTotalBig = MySettings.Load(SaveKeys.taskGenGoalTotalBig, (long)-1);
			_goalVersion = MySettings.Load(SaveKeys.taskGenGoalVersion, -1f);
			_goalRewardTier = MySettings.Load(SaveKeys.taskGenGoalReward, -1);
			_goalRewardType = (RewardType)MySettings.Load(SaveKeys.taskGenGoalRewardType, (int)RewardType.none);

			// Reset first, because the default passed to Load is _goalCoinAmt itself.
			_goalCoinAmt = 0;
			_goalCoinAmt = MySettings.Load(SaveKeys.taskGenGoalCoinTotal, _goalCoinAmt);
			switch (_goalType)
			{
				case TaskGoalType.investment:
					SpawnInvestmentTask(true);
					return;
				case TaskGoalType.boxes:
					SpawnBoxTask(true);
					return;
				case TaskGoalType.bitminer:
					SpawnBitminerTask(true);
					return;
				case TaskGoalType.mineCoins:
					SpawnMineCoinTask(true);
					return;
				case TaskGoalType.hyperbits:
					SpawnHyperbitTask(true);
					return;
				case TaskGoalType.taps:
					SpawnTapTask(true);
					return;
				case TaskGoalType.TimeTravel:
					SpawnTimeTravelTask(true);
					return;
                case TaskGoalType.Reinvest:
                    SpawnReinvestTask(true);
                    return;
				default:
					break;
			}
		}

		// Reached when there is nothing to resume or the saved kind has no case above.
		_goalType = TaskGoalType.none;

		// Raising the badge first lets CheckNeedNewTask, reached on both branches, roll the new
		// task.
		BadgeEnable(true);
		if (AppTasks.Instance.gameObject.activeInHierarchy)
		{
			OnTaskWindowVisible();
		}
		else
		{
			CheckNeedNewTask();
		}
	}

	/// <summary>
	/// Measures online play time since the last time travel task. When at least
	/// GameVars.TaskTimeTravelFrequencyMins minutes have passed, it saves the current play time and
	/// returns true, so a true result also restarts the wait. Example: 130 minutes played, last at
	/// 60, frequency 60 gives 70, which is true.
	/// </summary>
	private bool IsTimeTravelTaskUp()
	{
		var span = System.TimeSpan.FromSeconds(PanelMain.Instance._StatTimeOnlinePlayed);
		var spanTravelLast = System.TimeSpan.FromSeconds(MySettings.Load(SaveKeys.taskTimeTravelLastTime, 0.0));
		
		var spanDiff = span.TotalMinutes - spanTravelLast.TotalMinutes;

		D.LogD("minsSinceLastTimeTravelTask={0} >= {1}", spanDiff, GameVars.TaskTimeTravelFrequencyMins);

		if (spanDiff >= GameVars.TaskTimeTravelFrequencyMins)
		{
			MySettings.Save(SaveKeys.taskTimeTravelLastTime, PanelMain.Instance._StatTimeOnlinePlayed);
			return true;
		}
		return false;
	}

	public void SpawnRandomTaskActual()
	{
		_goalType = TaskGoalType.none;

		// The last generated kind, read before the loop so the new task always differs from it.
		TaskGoalType loaded = (TaskGoalType)MySettings.Load(SaveKeys.taskGenType, (int)TaskGoalType.none);

		TaskGoalType index;
		do
		{
			Bugsnag.LeaveBreadcrumb("Before Random Types List Check. Value: " + _currentRandomType);
			if(_randomTypes == null)
			{
				Bugsnag.LeaveBreadcrumb("randomTypes is null!");
			}
			else
			{
				Bugsnag.LeaveBreadcrumb("RandomTypes count: " + _randomTypes.Count);
			}
			// Takes the next kind and advances the cursor; wrapping resets it to 0 and reshuffles.
			index = _randomTypes[_currentRandomType++];
			Bugsnag.LeaveBreadcrumb("Past randomTypes");
			if (_currentRandomType >= _randomTypes.Count)
			{
				_currentRandomType = 0;
				_randomTypes.Shuffle();
			}

            // Reinvest is held back while the BitMiner version is below 25; setting index to
            // loaded forces another draw.
            if (index == TaskGoalType.Reinvest && PanelMain.Instance._softwareVersion.Version < 25)
            {
                D.LogW("Skipping REINVEST Task");
                index = loaded;
            }

		} while (index == loaded);

        MySettings.Save(SaveKeys.taskGenType, (int)index);

        // A new task always rolls its reward afresh.
        _goalRewardType = RewardType.none;
        switch (index)
        {
            case TaskGoalType.investment:
				SpawnInvestmentTask(false);
				break;
            case TaskGoalType.boxes:
				SpawnBoxTask(false);
				break;
            case TaskGoalType.bitminer:
				SpawnBitminerTask(false);
				break;
            case TaskGoalType.mineCoins:
				SpawnMineCoinTask(false);
				break;
            case TaskGoalType.taps:
				SpawnTapTask(false);
				break;
            case TaskGoalType.hyperbits:
				SpawnHyperbitTask(false);
				break;
            case TaskGoalType.TimeTravel:
				SpawnTimeTravelTask(false);
				break;
            case TaskGoalType.Reinvest:
                SpawnReinvestTask(false);
                break;
            default:
                break;
        }
        
		// A spawner that gave up left the stage at -1 and scheduled another roll, so no stage is
		// saved.
		if (_currentTaskStage < 0)
		{
			return;
		}
		
		// Stage 2 is saved as 1; any saved value of 0 or more marks a resumable generated task on
		// the next load.
		_currentTaskStage = 2;
		MySettings.Save(SaveKeys.taskStageCompleted, _currentTaskStage - 1);
	}

	/// <summary>
	/// Rolls a task only while the badge is up and no goal is active, so repeated calls do not
	/// replace a running task.
	/// </summary>
	public void CheckNeedNewTask()
	{
		if (_TaskBadgeVisible)
		{
			if (_goalType == TaskGoalType.none)
			{
				SpawnRandomTaskActual();
			}
		}
	}

	/// <summary>
	/// Called when the tasks app shows. It mirrors the labels, rolls a task if one is due, switches
	/// the app to complete mode only when a finished task waits to be collected, and clears the
	/// badge. During the tutorial the app never uses complete mode and the badge is left alone.
	/// </summary>
	public void OnTaskWindowVisible()
	{
		RewardInfoSync();
		if (_highestTaskCompleted < 3)
		{
			AppTasks.Instance.SetCompleteMode(false);
		}
		else
		{
			CheckNeedNewTask();

			if (_windowState == TaskWindowState.complete)
			{
				AppTasks.Instance.SetCompleteMode(true);
			}
			else
			{
				AppTasks.Instance.SetCompleteMode(false);
			}

			BadgeEnable(false);
		}
	}

	/// <summary>
	/// Passing the collect button as spawn point makes the reward appear there and skips
	/// RewardInfoReset in CompleteTask.
	/// </summary>
	public void OnCollect()
	{
		CompleteTask(AppTasks.Instance._SkipButton.gameObject);
	}

	/// <summary>
	/// Persists the flag so Start restores the badge on the next launch.
	/// </summary>
	public void BadgeEnable(bool enable)
	{
		_TaskBadgeVisible = enable;
		MySettings.Save(SaveKeys.taskBadgeVisible, _TaskBadgeVisible);
		badge.SetActive(_TaskBadgeVisible);
	}

	/// <summary>
	/// Stores every goal field, including fields the current kind does not use; SpawnRandomTask
	/// reads them all back before choosing a spawner.
	/// </summary>
	private void SaveGeneratedTask()
	{
		MySettings.Save(SaveKeys.taskGenType, (int)_goalType);
		if (_ieGoal != null)
		{
			// level is 1-based; SpawnRandomTask subtracts 1 when loading.
			MySettings.Save(SaveKeys.taskGenGoalItem, _ieGoal.level);
		}
		else
		{
			MySettings.Save(SaveKeys.taskGenGoalItem, -1);
		}

		MySettings.Save(SaveKeys.taskGenGoalTotal, _goalTotal);
		MySettings.Save(SaveKeys.taskGenGoalTotalBig, _goalTotalBig);
		MySettings.Save(SaveKeys.taskGenGoalVersion, _goalVersion);
		MySettings.Save(SaveKeys.taskGenGoalCoinTotal, _goalCoinAmt);
		MySettings.Save(SaveKeys.taskGenGoalReward, _goalRewardTier);
		MySettings.Save(SaveKeys.taskGenGoalRewardType, (int)_goalRewardType);
		
	}

	/// <summary>
	/// Fills the reward info from _currentTaskRow, advances the stage and saves one less than the
	/// new stage, then runs the stage handler for the task's ID: 0, 5, 10 and 15 for the tutorial,
	/// 100 for generated tasks. The row must be set before the call.
	/// </summary>
	private void ProcessTask()
    {
        RewardInfoSet();

        _currentTaskStage++;
        MySettings.Save(SaveKeys.taskStageCompleted, _currentTaskStage - 1);

        switch (_currentTaskID)
        {
            case 0:
                StartTask_0();
                break;
            case 5:
                StartTask_5();
                break;
            case 10:
                StartTask_10();
                break;
            case 15:
                StartTask_15();
                break;
            case 100:
                StartGeneratedTask();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns true and shows completion when the goal is met. It does nothing while any window
    /// state is active, and it has no case for TimeTravel or none.
    /// </summary>
    public bool CheckTaskComplete()
    {
        if (_windowState != TaskWindowState.none)
        {
            return false;
        }
        var panel = PanelMain.Instance;
        switch (_goalType)
        {
            case TaskGoalType.bitminer:
                if (panel._softwareVersion.Version >= _goalVersion)
                {
                    ShowComplete();
                    return true;
                }
                break;
            case TaskGoalType.coins:
                if (panel._currentBTC >= _goalCoinAmt)
                {
                    ShowComplete();
                    return true;
                }
                break;
            case TaskGoalType.mineCoins:
                if (panel._biTapTaskValue >= _goalCoinAmt)
                {
                    ShowComplete();
                    return true;
                }
                break;
            case TaskGoalType.investment:
                // Requires _ieGoal to be set; qty is the total owned.
                if (_ieGoal.qty >= _goalTotal)
                {
                    ShowComplete();
                    return true;
                }
                break;
            case TaskGoalType.upgrade:
                if (_ieGoal.offlineLevel >= _goalTotal)
                {
                    ShowComplete();
                    return true;
                }
                break;
            case TaskGoalType.boxes:
                if (PanelMain.Instance._StatBoxesOpen >= _goalTotalBig)
                {
                    ShowComplete();
                    return true;
                }
                break;
            case TaskGoalType.taps:
                if (PanelMain.Instance._StatMiningTapsAllTime >= _goalTotalBig)
                {
                    ShowComplete();
                    return true;
                }
                break;
            case TaskGoalType.hyperbits:
                if (PanelMain.Instance._StatUnboxedHbAllTime >= _goalTotalBig)
                {
                    ShowComplete();
                    return true;
                }
                break;
            case TaskGoalType.Reinvest:
                if (PanelMain.Instance._StatReinvests >= _goalTotal)
                {
                    ShowComplete();
                    return true;
                }
                break;

            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// Builds the short status text: a completion line during the tutorial, otherwise the remaining
    /// count clamped at 0, using the singular word for 1 or less.
    /// </summary>
    public void SetMainTaskStatus()
	{
		// Update current task description for complete and in-progress task (but not Time Travel Task).
		string strTask = string.Empty;
		if (_windowState == TaskWindowState.complete)
		{
			if (_highestTaskCompleted < 3)
			{
				strTask = string.Format("Task Complete!");
			}
		}
		else
		{
			switch (_goalType)
			{
				case TaskGoalType.none:
					strTask = string.Empty;
					break;
				case TaskGoalType.boxes:
					long iBoxLeft = _goalTotalBig - PanelMain.Instance._StatBoxesOpen;
					if (iBoxLeft < 0)
					{
						iBoxLeft = 0;
					}
					if (iBoxLeft > 1)
					{
						strTask = string.Format("Task:\n{0} Boxes Left", iBoxLeft);
					}
					else
					{
						strTask = string.Format("Task:\n{0} Box Left", iBoxLeft);
					}
					break;
				case TaskGoalType.taps:
					long iTapLeft = _goalTotalBig - PanelMain.Instance._StatMiningTapsAllTime;
					if (iTapLeft < 0)
					{
						iTapLeft = 0;
					}
					if (iTapLeft > 1)
					{
						strTask = string.Format("Task:\n{0:N0} Taps Left", iTapLeft);
					}
					else
					{
						strTask = string.Format("Task:\n{0:N0} Tap Left", iTapLeft);
					}
					break;
				case TaskGoalType.mineCoins:
					var iCoinLeft = _goalCoinAmt - PanelMain.Instance._biTapTaskValue;
					if (iCoinLeft < 0)
					{
						iCoinLeft = 0;
					}
					if (iCoinLeft > 1)
					{
						strTask = string.Format("Task:\n{0} Bitcoins Left", QuameFen.SizeSuffixBig(iCoinLeft, "{0:0.00}"));
					}
					else
					{
						strTask = string.Format("Task:\n{0} Bitcoin Left", QuameFen.SizeSuffixBig(iCoinLeft, "{0:0.00}"));
					}
					break;
				case TaskGoalType.hyperbits:
					long iHBLeft = _goalTotalBig - PanelMain.Instance._StatUnboxedHbAllTime;
					if (iHBLeft < 0)
					{
						iHBLeft = 0;
					}
					if (iHBLeft > 1)
					{
						strTask = string.Format("Task:\n{0} Hyperbits Left", iHBLeft);
					}
					else
					{
						strTask = string.Format("Task:\n{0} Hyperbit Left", iHBLeft);
					}
					break;
				case TaskGoalType.investment:
					if (_ieGoal != null)
					{
						int iLeft = _goalTotal - _ieGoal.qty;
						if (iLeft < 0)
						{
							iLeft = 0;
						}
						strTask = string.Format("Task:\n{0} {1} Left", iLeft, _ieGoal.name);
					}
					break;
				default:
					// Other kinds fall back to the window's task text on one line.
					strTask = string.Format("Task:\n{0}", _LabelTask.text.Replace("\n"," "));
					break;
			}
		}
	}

	public void TutorialForceClick(TutorialClickButton clickButton, UIBasicSprite.Flip flip, System.Action aDone)
	{
		StartCoroutine(TutorialForceClickCR(clickButton, flip, aDone));
	}

	/// <summary>
	/// Points the tutorial hand at one control and locks every other enabled button until that
	/// control is clicked, then restores them and calls aDone.
	/// </summary>
	IEnumerator TutorialForceClickCR(TutorialClickButton clickButton, UIBasicSprite.Flip flip, System.Action aDone)
	{
		CoinSpawnCollider.StopAutoTap();

		// A pending tutorial click is removed and its buttons restored before a new one starts.
		if (_tutClick != null)
		{
			Destroy(_tutClick);
			_tutClick = null;
			TutorialResetButtons();
		}

		GameObject goClick = null;
		switch (clickButton)
		{
			case TutorialClickButton.AppInvestments:
				SmartPhone.Instance.AppClose();
				goClick = _tutorialInvestmentsApp;
				break;
			case TutorialClickButton.AppUpgrades:
				SmartPhone.Instance.AppClose();
				goClick = _tutorialUpgradesApp;
				break;
			case TutorialClickButton.BitMiner:
				goClick = _tutorialUpgradesBitminer;
				break;
			case TutorialClickButton.BitMinerUpgrade:
				goClick = _tutorialUpgradesUpgrade;
				break;
			case TutorialClickButton.LotteryTickets:
				goClick = AppInvestments.Instance.menuItems[0].gameObject;
				break;
			case TutorialClickButton.SmartPhone:
				if (SmartPhone.Instance.isPhoneOpen)
				{
					// If the phone is already open there is nothing to point at, so the step
					// completes at once.
					aDone();
					yield break;
				}

				goClick = SmartPhone.Instance.goPhoneButton;
				break;
			case TutorialClickButton.TaskWindow:
				goClick = _sprBG.gameObject;
				break;
			default:
				break;
		}

		// Find ALL active UIButtons, set them disabled, excepting goClick.
		// - Exception: TaskWindow (bg)
		if (clickButton != TutorialClickButton.TaskWindow)
		{
			// The target is disabled too during the 0.5 s settle time and is re-enabled on its own
			// afterwards.
			var btnClick = goClick.GetComponent<UIButton>();
			btnClick.enabled = false;
			_lDisabledButtons.Clear();

			// FindObjectsOfTypeAll also returns inactive objects; only those currently enabled are
			// recorded, so TutorialResetButtons restores exactly these.
			var buttons = Resources.FindObjectsOfTypeAll<UIButton>();
			foreach (var btn in buttons)
			{
				if (btn.gameObject != goClick && btn.enabled)
				{
					_lDisabledButtons.Add(btn);
					btn.enabled = false;
				}
			}

			// Disable Scrollviews
			_tutorialUpgradesScroll.enabled = false;
			_tutorialInvestmentsScroll.enabled = false;

			_sprHandPoint.transform.parent.gameObject.SetActive(false);

			yield return new WaitForSeconds(0.5f);

			// Reset and disable Scrollviews
			_tutorialUpgradesScroll.enabled = true;
			_tutorialInvestmentsScroll.enabled = true;
			// ResetPosition runs while the scroll views are briefly enabled, returning both lists
			// to their start, and then they are locked again.
			_tutorialUpgradesScroll.ResetPosition();
			_tutorialInvestmentsScroll.ResetPosition();
			_tutorialUpgradesScroll.enabled = false;
			_tutorialInvestmentsScroll.enabled = false;

			PopupWindow.Instance.CloseAll();
			btnClick.enabled = true;
		}
		
		_sprHandPoint.transform.parent.gameObject.SetActive(true);

		// The hand sits on the target, offset according to flip; the task window background has
		// its own offset.
		_sprHandPoint.transform.position = goClick.transform.position;
		_sprHandPoint.flip = flip;
		if (goClick == _sprBG.gameObject)
		{
			_sprHandPoint.transform.Translate(0.4f, 0.03f, 0);
		} else {
			switch (flip)
		   {
			   case UIBasicSprite.Flip.Horizontally:
				   _sprHandPoint.transform.Translate(-0.1f, 0.1f, 0);
				   break;
			   case UIBasicSprite.Flip.Nothing:
				   _sprHandPoint.transform.Translate(0.1f, 0.1f, 0);
				   break;
			   default:
				   break;
		   } // close switch
			
		} // close else

		 // Add script to clickable thing
		_tutClick = goClick.AddComponent<TutorialClick>();
		// Runs once the player clicks the target: unlock the buttons, notify the caller, then
		// remove the catcher.
		_tutClick.DoneEvent = delegate ()
		{
			// click done, clean up
			TutorialResetButtons();
			aDone();

			Destroy(_tutClick);
			_tutClick = null;
		};

	}

	void TutorialResetButtons()
	{
		// Hides the hand, re-enables only the recorded buttons and unlocks both scroll views.
		_sprHandPoint.transform.parent.gameObject.SetActive(false);
		foreach (var btn in _lDisabledButtons)
		{
			btn.enabled = true;
		}
		_lDisabledButtons.Clear();

		// Enable scrollviews
		_tutorialUpgradesScroll.enabled = true;
		_tutorialInvestmentsScroll.enabled = true;
	}

	public void ShowComplete()
    {


        var analTaskRewardType = QuamefenRewardType.CoinBlast;
        switch (analyticsRewardType)
        {
            case TasksAnalyticsRewardType.hyperbits:
                analTaskRewardType = QuamefenRewardType.Hyperbit;
                break;
            case TasksAnalyticsRewardType.coinblast1:
                analTaskRewardType = QuamefenRewardType.CoinBlast;
                break;
            case TasksAnalyticsRewardType.coinblast2:
                analTaskRewardType = QuamefenRewardType.CoinBlast;
                break;
            case TasksAnalyticsRewardType.tapx1:
                analTaskRewardType = QuamefenRewardType.TapBuff;
                break;
            case TasksAnalyticsRewardType.tapx2:
                analTaskRewardType = QuamefenRewardType.TapBuff;
                break;
            case TasksAnalyticsRewardType.bicoins:
                analTaskRewardType = QuamefenRewardType.CoinBlast;
                break;
            default:
                break;
        }
        // Completions in the first 5 seconds after start, and all tutorial completions, are not
        // reported.
        if (PanelMain.TimeSinceStart > 5f && _highestTaskCompleted >= 3)
            QuamefenAnalytics.instance.TrackTask(EraManager.currentEra, _goalType, "completed", analTaskRewardType, analyticsRewardAmount);

        // After the tutorial, the task waits in complete state for collection: stage 3 saved as 2,
        // badge on, and a toast only when the phone is open and no tap buff is running.
        if (_highestTaskCompleted >= 3)
        {
            _windowState = TaskWindowState.complete;
            _currentTaskStage = 3;
            MySettings.Save(SaveKeys.taskStageCompleted, _currentTaskStage - 1);

            BadgeEnable(true);
            
            if (PanelMain.Instance._currentTapBuff == BuffTapType.none){
				if(SmartPhone.Instance.isPhoneOpen)
               	AchievementSystem.Instance.ShowTask(_LabelTask.text.Replace("\n", " "));

            }

            SoundManager.PlaySound(SoundName.fanfare1, 1f, 1f);
            SetMainTaskStatus();
        }
        else
        {
            // Tutorial: clearing the goal stops further completion checks, and the window shows
            // COMPLETED with the reward.
            _goalType = TaskGoalType.none;

            ResetObjects();
            _LabelTaskTitle.text = "   COMPLETED!!";
            _sprCheck.gameObject.SetActive(true);

            if (_coinBlast > 0)
            {
                BigInteger biBTC;
                // Coin blast preview is the passive base times the blast count, or the count alone
                // when the base is 0. Example: base 40 and 10 coins show 400.
                if (PanelMain.Instance._biPassiveBTCBase == 0)
                    biBTC = _coinBlast;
                else
                    biBTC = PanelMain.Instance._biPassiveBTCBase * _coinBlast;
                _LabelReward.text = string.Format("Reward:    {0}", QuameFen.SizeSuffixBig(biBTC));
            }

            _goTaskParent.SetActive(true);
            // complete state makes the next click show _RewardText1 or collect the reward.
            WindowOn(TaskWindowState.complete);
            SoundManager.PlaySound(SoundName.fanfare2_alt, 1f, 1f);
            SetMainTaskStatus();
        }
    }

	void ShowRewardText(string text)
	{
		// Shows reward text 1 in a typed bubble; the rewardtext state sends the next click to text
		// 2 or to CompleteTask.
		ResetObjects();
		_goTaskParent.SetActive(false);
		WindowOn(TaskWindowState.rewardtext);
		StartCoroutine(AnimateTextCR(text));
	}

	void ShowRewardText2(string text)
	{
		// Second reward text; the rewardtext2 state makes the next click collect.
		ResetObjects();
		_goTaskParent.SetActive(false);
		WindowOn(TaskWindowState.rewardtext2);
		StartCoroutine(AnimateTextCR(text));
	}

	IEnumerator AnimateTextCR(string text)
	{
		// The full text is set briefly to read its wrapped form and printed size. The bubble
		// height is 10 plus a quarter of that height, plus 17: a height of 120 gives 40, so the
		// background is 57.
		_LabelContents.text = text;
		string pText = _LabelContents.processedText;
		float heightBubble = 10 + _LabelContents.printedSize.y / 4;
		_LabelContents.text = string.Empty;

		_sprBG.SetDimensions(100, (int)heightBubble + 17);
		yield return new WaitForSeconds(.1f);

		_bAnimatingText = true;
		float timeCounter = (Time.time);
		SoundName snd = SoundName.talkingSounds_4;
		// Adds one character per 1/60 s, and the talking sound plays at most every 0.12 s.
		foreach (char c in pText)
		{
			_LabelContents.text += c;
			yield return new WaitForSeconds(1 / 60f);
			if ((Time.time) > timeCounter)
			{
				timeCounter += 0.12f; // In a perfect world, this value would be held in the database and associated with the character.
				SoundManager.PlaySound(snd, 0.5f, 1);
			}

			// Cleared by Click_Window: print the rest at once and stop.
			if (_bAnimatingText == false)
			{
				_LabelContents.text = pText;
				break;
			}

		}

		_bAnimatingText = false;
	}

	private void ResetObjects()
	{
		// Returns the window to its resting layout with every optional part hidden and the text
		// cleared.
		_goParent.transform.localPosition = new Vector3(0f, 200f, 0f);
		_sprHandTap.gameObject.SetActive(false);
		_goTaskParent.SetActive(false);
		_LabelContents.gameObject.SetActive(true);
		_LabelContents.text = string.Empty;
        _sprCheck.gameObject.SetActive(false);
	}

	void WindowOff()
	{
		// Spins the window away over 0.5 s (800 to the left, scale to 0, a full turn), then hides
		// it and sets state none, which lets CheckTaskComplete run again.
		HOTween.Kill(WindowFG.transform);
		HOTween.To(WindowFG.transform, 0.5f,
			new TweenParms().
				Prop("localPosition", new Vector3(-800f, 0, 0), true).
				Prop("localScale", new Vector3(0, 0, 0), false).
				Prop("localEulerAngles", new Vector3(0, 0, -360), true).Ease(EaseType.Linear).OnComplete(() =>
				{
					_goParent.SetActive(false);
					_windowState = TaskWindowState.none;
				}));
	}

	void AnimateOff()
	{
		// Same exit as WindowOff but keeps _windowState unchanged.
		HOTween.Kill(WindowFG.transform);
		HOTween.To(WindowFG.transform, 0.5f,
			new TweenParms().
				Prop("localPosition", new Vector3(-800f, 0, 0), true).
				Prop("localScale", new Vector3(0, 0, 0), false).
				Prop("localEulerAngles", new Vector3(0, 0, -360), true).Ease(EaseType.Linear).OnComplete(() =>
				{
					_goParent.SetActive(false);
				}));
	}

	void WindowOn(TaskWindowState state)
	{
		_windowState = state;

		if (state == TaskWindowState.task)
		{
			SoundManager.PlaySound(SoundName.fanfare1, 1f, 1f);
		}

		// Starts from zero scale at the origin with no rotation, undoing any exit tween, then
		// grows to full size.
		WindowFG.transform.localScale = new Vector3(0f, 0f, 0f);
		WindowFG.transform.localPosition = new Vector3(0f, 0f, 0f);
		WindowFG.transform.localEulerAngles = new Vector3(0f, 0f, 0f);

		_goParent.gameObject.SetActive(true);
		CoinSpawnCollider.StopAutoTap();
		// Kills running tweens first so an exit tween stops and does not keep moving the window.
		HOTween.Kill(WindowFG.transform);
		HOTween.To(WindowFG.transform, 0.5f,
			new TweenParms().
				Prop("localScale", new Vector3(1, 1, 1), false).Ease(EaseType.EaseOutQuint));
		_sprBG.ResizeCollider();
	}

	private void RewardInfoReset()
	{
		// Clears every reward and shows the no-task text; RewardInfoSync then mirrors it to the
		// app.
		_hbReward = 0;
		_biReward = 0;
		_tapReward = 0;
		_coinBlast = 0;

		_sprCoin.gameObject.SetActive(false);
		_sprHyperbit.gameObject.SetActive(false);
		_LabelTask.text = "No tasks available\nat this time.";
		_LabelReward.text = string.Empty;
		
		RewardInfoSync();
	}

	private void RewardInfoSet()
	{
        // Reads the reward from _currentTaskRow. A positive _Hb wins, then a TapX value, then
        // CoinBlast1 or CoinBlast2, then a plain coin number, and the analytics fields are set to
        // match.
        _LabelTaskTitle.text = "NEW TASK";
        _sprCheck.gameObject.SetActive(false);
        _sprBG.SetDimensions(105, 78);
        _hbReward = 0;
		_biReward = 0;
		_tapReward = 0;
		_coinBlast = 0;
       
		// A missing or non-numeric _Hb leaves 0.
		int.TryParse(_currentTaskRow._Hb, out _hbReward);

		_LabelContents.text = string.Empty; // Clear out any Instructions in the top part of the window.
		_goTaskParent.SetActive(true);

		_LabelTask.text = _currentTaskRow._Description;

		if (_hbReward > 0)
		{
			analyticsRewardType = TasksAnalyticsRewardType.hyperbits;
			analyticsRewardAmount = _hbReward;
			_sprCoin.gameObject.SetActive(false);
			_sprHyperbit.gameObject.SetActive(true);
            _sprHyperbit.spriteName = "Hyperbit0000";
			_LabelReward.text = string.Format("Reward:    {0}", _hbReward);
		}
		else if (_currentTaskRow._Coins.StartsWith("TapX"))
		{
			_sprCoin.gameObject.SetActive(false);
			_sprHyperbit.gameObject.SetActive(true);

			_sprHyperbit.spriteName = "IconEvent-TapSpeedUp";
			analyticsRewardAmount = 1;
			switch (_currentTaskRow._Coins)
			{
				case "TapX1":
					_tapReward = GameVars.TaskTapXLow;
					analyticsRewardType = TasksAnalyticsRewardType.tapx1;
					break;
				case "TapX2":
					_tapReward = GameVars.TaskTapXHigh;
					analyticsRewardType = TasksAnalyticsRewardType.tapx2;
					break;
			}
			_LabelReward.text = string.Format("Reward:    {0}x Tap Speed", _tapReward, GameVars.TaskTapSeconds);
		}
		else
		{
			_biReward = 0;
			_sprCoin.gameObject.SetActive(true);
			_sprHyperbit.gameObject.SetActive(false);
			// Other values starting with Coin leave _coinBlast at 0.
			if (_currentTaskRow._Coins.StartsWith("Coin"))
			{
				if (_currentTaskRow._Coins == "CoinBlast1")
				{
					_coinBlast = GameVars.TaskCoinBlast1;
					analyticsRewardType = TasksAnalyticsRewardType.coinblast1;
				}

				if (_currentTaskRow._Coins == "CoinBlast2")
				{
					_coinBlast = GameVars.TaskCoinBlast2;
					analyticsRewardType = TasksAnalyticsRewardType.coinblast2;
				}
				analyticsRewardAmount = _coinBlast;
				_LabelReward.text = string.Format("Reward:    {0}x Coin Blast", _coinBlast);
			}
			else
			{
				// Unparsable text, including empty text, leaves a reward of 0.
				BigInteger.TryParse(_currentTaskRow._Coins, out _biReward);
				_LabelReward.text = string.Format("Reward:    {0}", QuameFen.SizeSuffixBig(_biReward));
				analyticsRewardAmount = 0;
				analyticsRewardType = TasksAnalyticsRewardType.bicoins;
			}
		}
        

        RewardInfoSync();
	}

	public void RewardInfoSync()
	{
		// Copies labels and icons to AppTasks, then appends "Left: n" only once progress has
		// started and is unfinished. Example: 25 boxes with 10 opened appends Left: 15; with none
		// opened, nothing is appended.
		AppTasks.Instance._LabelReward.text = _LabelReward.text;
		AppTasks.Instance._LabelTask.text = _LabelTask.text;
		AppTasks.Instance._sprCoin.gameObject.SetActive(_sprCoin.gameObject.activeSelf);
		AppTasks.Instance._sprHyperbit.gameObject.SetActive(_sprHyperbit.gameObject.activeSelf);
		AppTasks.Instance._sprHyperbit.spriteName = _sprHyperbit.spriteName;

		switch (_goalType)
		{
			case TaskGoalType.boxes:
				long iBoxLeft = _goalTotalBig - PanelMain.Instance._StatBoxesOpen;
				if (iBoxLeft > 0 && iBoxLeft < _goalTotal)
				{
					AppTasks.Instance._LabelTask.text += string.Format("\n\nLeft: {0}", iBoxLeft);
				}
				break;
			case TaskGoalType.taps:
				long iTapLeft = _goalTotalBig - PanelMain.Instance._StatMiningTapsAllTime;
				if (iTapLeft > 0 && iTapLeft < _goalTotal)
				{
					AppTasks.Instance._LabelTask.text += string.Format("\n\nLeft: {0:N0}", iTapLeft);
				}
				break;
			case TaskGoalType.mineCoins:
				var iCoinLeft = _goalCoinAmt - PanelMain.Instance._biTapTaskValue;
				if (iCoinLeft > 0 && iCoinLeft < _goalCoinAmt)
				{
					AppTasks.Instance._LabelTask.text += string.Format("\n\nLeft: {0}", QuameFen.SizeSuffixBig(iCoinLeft));
				}
				break;
			case TaskGoalType.hyperbits:
				long iHBLeft = _goalTotalBig - PanelMain.Instance._StatUnboxedHbAllTime;
				if (iHBLeft > 0 && iHBLeft < _goalTotal)
				{
					AppTasks.Instance._LabelTask.text += string.Format("\n\nLeft: {0}", iHBLeft);
				}
				break;
			case TaskGoalType.investment:
				if (_ieGoal != null)
				{
					int iLeft = _goalTotal - _ieGoal.qty;
					if (iLeft > 0 && iLeft < _goalTotal)
					{
						AppTasks.Instance._LabelTask.text += string.Format("\n\nLeft: {0}", iLeft);
					}
				}
				break;
		} // close switch
	}


	#region Specific Tasks

	private void StartGeneratedTask()
    {
        // Generated tasks open no window. Stage 0 fills the reward info; later stages, reached on
        // resume, only reset the objects.
        ResetObjects();
        switch (_currentTaskStage)
        {
            case 0:
                RewardInfoSet();
                break;
            case 1:
                break;
            default:
                break;
        }

    }


	void StartTask_0()
	{
		// First tutorial task, mine 50 BTC. Stage 0 types the instructions next to the tap hand,
		// stage 1 shows the goal and reward, and stage 2, the next click, closes the window.
		_goalType = TaskGoalType.coins;
		_goalCoinAmt = 50;
		
		ResetObjects();
		switch (_currentTaskStage)
		{
			case 0:
                _sprHandTap.gameObject.SetActive(true);
                StartCoroutine(AnimateTextCR(_currentTaskRow._Instructions));
                WindowOn(TaskWindowState.tutorial);
				break;
			case 1:
				RewardInfoSet();
				WindowOn(TaskWindowState.task);
				break;
			case 2:
				WindowOff();
				break;
			default:
				break;
		}
	}

	void StartTask_5()
	{
		// Own one of the first investment. Stage 1 closes the window and, unless the goal is
		// already met, guides the player through the investments app to the first menu entry.
		_goalType = TaskGoalType.investment;
		_goalTotal = 1;
		_ieGoal = GameDB.Instance._dbInvestments[0];
		
		switch (_currentTaskStage)
		{
			case 0:
				RewardInfoSet();
				WindowOn(TaskWindowState.task);
				break;
			case 1:
				WindowOff();

				if (CheckTaskComplete())
				{
					return;
				}


				// Show Smartphone Investments app
				TutorialForceClick(TutorialClickButton.AppInvestments, UIBasicSprite.Flip.Nothing, () =>
					{
						// Then show lottery tickets

						TutorialForceClick(TutorialClickButton.LotteryTickets, UIBasicSprite.Flip.Nothing, () => { });
					});
				break;
			default:
				break;
		}
	}


	void StartTask_10()
	{
		// Mine 200 BTC. Stage 0 grants an offline award and closes the phone if it is open; stage
		// 1 closes the window.
		_goalType = TaskGoalType.coins;
		_goalCoinAmt = 200;
		
		ResetObjects();
		switch (_currentTaskStage)
		{
			case 0:
				PanelMain.Instance.OfflineAward(true, false, "Tutorial Task 10");
				_currentTaskStage = 0;
				RewardInfoSet();
				WindowOn(TaskWindowState.task);


				if (SmartPhone.Instance.isPhoneOpen)
				{
					SmartPhone.Instance.ClosePhone();
				}

				break;
			case 1:
				WindowOff();
				break;
			default:
				break;
		}
	}

	void StartTask_15()
	{
		// Upgrade the BitMiner to 1.3. Stage 1 closes the window and, unless the goal is already
		// met, guides the player through the upgrades app to the upgrade button.
		_goalType = TaskGoalType.bitminer;
		_goalVersion = 1.3f;

		switch (_currentTaskStage)
		{
			case 0:
				RewardInfoSet();
				WindowOn(TaskWindowState.task);
				break;
			case 1:
				WindowOff();

				if (CheckTaskComplete())
				{
					return;
				}

				// Show Smartphone Upgrades app
				TutorialForceClick(TutorialClickButton.AppUpgrades, UIBasicSprite.Flip.Nothing, () =>
					{
						// Then show the BitMiner upgrade
						TutorialForceClick(TutorialClickButton.BitMinerUpgrade, UIBasicSprite.Flip.Nothing, () => { });
					});
				break;
			default:
				break;
		}
	}
    #endregion
}
