using Holoville.HOTween;
using UnityEngine;

public class AppTasks : AppBase
{
    public static AppTasks Instance = null;

    public UILabel _LabelTitle;
    public UILabel _LabelTask;
    public UILabel _LabelReward;
    public UISprite _sprCoin;
    public UISprite _sprHyperbit;
    public GameObject _SkipButtonParent;
    public GameObject _CompletedParent;
    public UIButton _SkipButton;
    public UILabel _LabelButton;
    public UILabel _LabelTip;
    public GameObject _JumpEraParent;
    public GameObject _MainPage;
    public static bool _isCompleteMode;

    private int skipsAllowed = 4;
    public static bool AutoCollect;
    private bool _isTapReward;
    private TaskGoalType _goalType;
	
	public override void Init()
	{
		base.Init();
		Instance = this;
	}

    public override void OnEnable()
    {
        base.OnEnable();

        if (PanelMain.Instance._StatReinvests > 0) {
            _LabelTip.text = "TIP: Skip has been unlocked by Reinvesting at least once.";
        } else {
            _LabelTip.text = "TIP: Coin Blast is X times your base bitcoins per second.";
        }
        TaskSystem.Instance.OnTaskWindowVisible();

        // auto-collect
        if (_isCompleteMode && AutoCollect) {
            AutoCollect = false;
            Invoke("Click_Skip", 0.1f);
        }
    }
    

    private bool IsAlwaysSkippableTask(TaskGoalType type)
    {
        switch (type) {
            case TaskGoalType.Reinvest:
            case TaskGoalType.TimeTravel:
                return true;
            default:
                return false;
        }
    }

    private void UpdateSkipInfo()
    {
        int skipCount = MySettings.Load(SaveKeys.taskSkipCount, 0);
        if (skipCount > 0 && !IsAlwaysSkippableTask(TaskSystem._goalType)) {
            _LabelTip.text = string.Format("TIP: You can only skip {0} tasks in a row before finishing one.", skipsAllowed);
            _LabelButton.transform.localPosition = new Vector3(0, -2, 0);
            _LabelButton.text = string.Format("SKIP\n[sup]({0} Left)", skipsAllowed - skipCount);
        } else {
            _LabelButton.transform.localPosition = new Vector3(0, 2, 0);
        }
    }

    public void SetCompleteMode(bool enable)
    {
        _isCompleteMode = enable;
        
        var sprite = _SkipButton.GetComponent<UISprite>();
        _SkipButtonParent.SetActive(false);
        _JumpEraParent.SetActive(false);
        if (_isCompleteMode)
        {
            _LabelTitle.text = "COMPLETED!";
            _SkipButtonParent.SetActive(true);
            sprite.spriteName = "Button-Green";
            _LabelButton.text = "COLLECT!";
            _LabelButton.color = Color.black;
            _LabelButton.effectColor = new Color32(0, 0, 0, 96);
            _CompletedParent.SetActive(true);
        }
        else
        {
            _LabelTitle.text = "CURRENT TASK";
            if (PanelMain.Instance._StatReinvests > 0 || GameVars.Instance.DebugFastTasks || IsAlwaysSkippableTask(TaskSystem._goalType))
            {
                _SkipButtonParent.SetActive(true);
            }
            if (TaskSystem._goalType == TaskGoalType.TimeTravel)
            {
                _JumpEraParent.SetActive(true);
            }
            sprite.spriteName = "Button-Blue";
            _LabelButton.text = "SKIP";
            _LabelButton.color = Color.white;
            _LabelButton.effectColor = new Color32(0, 0, 0, 0xff);
            _CompletedParent.SetActive(false);
            UpdateSkipInfo();
        }
        _SkipButton.normalSprite = sprite.spriteName;
    }

    public void Click_JumpToEra()
    {
        CollectCompleteTask();
        AppTimeTravel.Instance.DoTimeTravel((GameEra)TaskSystem._goalTotal);
    }

    public void Click_Skip()
    {
        HOTween.Kill(_MainPage.transform);

        if (!_isCompleteMode) {
            string str;
            int skipCount = MySettings.Load(SaveKeys.taskSkipCount, 0);
            if (!IsAlwaysSkippableTask(TaskSystem._goalType) && skipCount >= skipsAllowed && !GameVars.Instance.DebugFastTasks) {
                str = string.Format("You can only skip {0} tasks in a row before finishing one.", skipsAllowed);
                PopupWindow.Instance.Show(PopupWindowStyle.Phone, string.Empty, str, string.Empty, string.Empty, "OK", string.Empty, (id, s) => { }, string.Empty, string.Empty, string.Empty);
            } else {
                str = string.Format("Are you sure you wish to skip this task and it's reward?");
                PopupWindow.Instance.Show(PopupWindowStyle.Phone, string.Empty, str, string.Empty, "NOPE", string.Empty, "YES!", (id, s) =>
                {
                    if (id == 3) //yes
                    {
                        if (!IsAlwaysSkippableTask(TaskSystem._goalType)) {
                            skipCount = MySettings.Load(SaveKeys.taskSkipCount, 0);
                            MySettings.Save(SaveKeys.taskSkipCount, ++skipCount);
                            UpdateSkipInfo();
                        }
                        TaskSystem.Instance.SkipTask();
                        AnimatePageInOut(true);
                    }
                }, string.Empty, string.Empty, string.Empty);
            }
        } else {
            CollectCompleteTask();
        }
    }

    private void CollectCompleteTask()
    {
        // upon collecting a task, clear skip counter
        MySettings.Save(SaveKeys.taskSkipCount, 0);
        _goalType = TaskSystem._goalType; // save before it dissapears
        _isTapReward = TaskSystem._tapReward > 0;

        TaskSystem.Instance.OnCollect();
        
        // jump-to-era has it's own confirmation window, skip
        if (_goalType != TaskGoalType.TimeTravel)
        {
            AnimatePageInOut(false);
        }
    }
    
    private void AnimatePageInOut(bool bSkip)
    {
        _SkipButtonParent.SetActive(false);
        _MainPage.transform.localScale = new Vector3(1, 1, 1);
        GameObject goMainClone = QuameFen.ProperClone(_MainPage, _MainPage.transform.parent);
        _MainPage.gameObject.SetActive(false);
        HOTween.To(goMainClone.transform, 1f, new TweenParms().Prop("localScale", new Vector3(0, 0, 0)).Ease(EaseType.EaseInQuint).OnComplete(() => 
        {
            if (!bSkip)
            {
                SoundManager.PlaySound(SoundName.fanfare1, 1, 1);
                if (!_isTapReward) { AppRater.StartRatingCheck(false); }
            }
            Destroy(goMainClone);
            _MainPage.gameObject.SetActive(true);
            _MainPage.transform.localScale = new Vector3(0, 0, 0);
            HOTween.To(_MainPage.transform, 1f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseOutBounce).OnComplete(() => 
            {
            }));
        }));
    }
}
