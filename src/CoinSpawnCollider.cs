/*
 * Turns presses on a tap area into coin spawns through PanelMain. Each press by a touch ID below 2
 * counts a manual tap and spawns a coin, and the first press starts a hold. Once a hold lasts over
 * 0.5 s, Update calls OnAutoTap every frame, which spawns coins at a rate set by the auto-miner
 * level and the turbo buff. A release ends the hold only for the touch that started it, and
 * StopAutoTap ends it from outside.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class CoinSpawnCollider : MonoBehaviour
{
    public static bool isHolding = false;
    public PanelMain pMain;
    public static CoinSpawnCollider Instance;
    private float fTimer = 0f;
    private int _startTouchID = 0;
    private float _timeSinceLastSpawn = 0f;

    public void OnPress(bool isDown)
    {
        // While the phone is open or the task hand pointer is visible, both presses and releases
        // are ignored.
        if (SmartPhone.Instance.isPhoneOpen)
        {
            return;
        }
        
        if (TaskSystem.Instance._sprHandPoint.gameObject.activeInHierarchy)
        {
            return;
        }
        if (isDown || GameVars.Instance.DebugFingerDown)
        {
            if (UICamera.currentTouchID < 2)
            {
                pMain._manualTaps++;
                pMain.SpawnCoin(CoinSourceType.TapNormal, PanelMain.SpawnMode.normalTap);
            }
            if (!isHolding)
            {
                _startTouchID = UICamera.currentTouchID;
                OnHoldStart();
                isHolding = true;
            }
        }
        else
        {
            // Releases from other fingers are ignored, so a second touch does not end the first
            // touch's hold.
            if (UICamera.currentTouchID != _startTouchID)
            {
                return;
            }
            if (isHolding)
            {
                OnHoldEnd();
                isHolding = false;
            }
            fTimer = 0.0f;
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    public static void StopAutoTap()
    {
        if (Instance == null)
        {
            return;
        }

        Instance._StopAutoTap();
    }

    public void _StopAutoTap()
    {
        if (isHolding)
        {
            OnHoldEnd();
            isHolding = false;
        }
        fTimer = 0.0f;
    }

    private void Update()
    {
        if (isHolding)
        {
            fTimer += Time.deltaTime;
            if (fTimer > 0.5f)
            {
                OnAutoTap();
            }
        }
    }

    private void OnHoldStart()
    {
        _timeSinceLastSpawn = 0.0f;
    }

    private void OnHoldEnd()
    {
    }

    private void OnAutoTap()
    {
        if ((pMain._IAPAutoMinerLevel > 0 && PanelMain._IAPAutoMinerEnabled) || PanelMain._timeBuffTurboMinerFinished > 0)
        {
            // _timeSinceLastSpawn holds the time the next spawn is due. The loop spawns until that
            // time passes Time.time, so a long frame spawns several coins.
            while (Time.time > _timeSinceLastSpawn)
            {
                pMain.SpawnCoin(CoinSourceType.TapAuto, PanelMain.SpawnMode.normalTap);

                // On the first spawn of a hold the value is still 0 from OnHoldStart, so it is
                // moved to the current time before the interval is added.
                if (_timeSinceLastSpawn == 0.0f)
                {
                    _timeSinceLastSpawn = Time.time;
                }
				
				float add = 0;
				if (PanelMain._timeBuffTurboMinerFinished > 0)
				{
					add += PanelMain._iBuffTurboMinerMod;
				}
				if (pMain._IAPAutoMinerLevel > 0 && PanelMain._IAPAutoMinerEnabled)
				{
	                switch (pMain._IAPAutoMinerLevel) {
	                    case 1:
	                        add += GameVars.IAP_AutoTapSpeed1; 
	                        break;
	                    case 2:
	                        add += GameVars.IAP_AutoTapSpeed2; 
	                        break;
	                    case 3:
	                        add += GameVars.IAP_AutoTapSpeed3; 
	                        break;
	                    case 4:
	                        add += GameVars.IAP_AutoTapSpeed4;
	                        break;
	                    case 5:
	                        add += GameVars.IAP_AutoTapSpeed5;
	                        break;
	                    case 6:
	                        add += GameVars.IAP_AutoTapSpeed6;
	                        break;
                    }
				}
                // Adds a base of 1 to the summed bonuses. With bonuses totalling 3, the next spawn
                // comes 1/4 = 0.25 s later, about four coins a second. Auto-miner levels outside 1
                // to 6 add nothing.
                add++;
                _timeSinceLastSpawn += 1f/add;
            }
        }
    }
}
