/*
 * Handles the panel's spawn timing and its two currencies, bitcoin (BigInteger) and hyperbits
 * (long). Per-frame checks such as EventSpawnCheck and BoxSpawnCheck compare Time.time against the
 * _timeTilNextEvent and _timeTilNextBox deadlines, which the EnsureTime and ResetTimer methods
 * set. SpawnCoin takes a floating coin from the "Coins" pool and animates it to the matching
 * counter. When the animation ends it credits the value through TapNewAdd, BitcoinChange or
 * HyperbitChange and returns the object to the pool. Large bitcoin changes are queued in
 * _biAddValues rather than applied at once, and BitcoinCheck counts that queue as money already
 * owned.
 */
using System;
using System.Numerics;
using GameAnalyticsSDK;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;
using Holoville.HOTween;
using PathologicalGames;

//--------------------------------------------------------------
public partial class PanelMain : MonoBehaviour
{
    /////////////////////////////////////////////////////
    public void BoxEnsureTime(float minTime)
    {
        // With spawns disabled for debugging, the deadline is left untouched.
        if (GameVars.Instance.DebugNoSpawns)
            return;

        // Only ever pushes the deadline later, never earlier. For example, with 3 s left and
        // minTime 10 the next box moves to now + 10; with 30 s left nothing changes.
        if (_timeTilNextBox - Time.time < minTime)
        {
            _timeTilNextBox = Time.time + minTime;  // set it to whatever its for
        }
    }

    /////////////////////////////////////////////////////
    public void EventEnsureTime(float minTime = 10f)
    {
        if (GameVars.Instance.DebugNoSpawns)
            return;

        // Same rule as BoxEnsureTime: the deadline is raised to at least minTime from now and is
        // never shortened.
        if (_timeTilNextEvent - Time.time < minTime)
        {
            _timeTilNextEvent = Time.time + minTime;  // set it to whatever its for
        }
    }

    /////////////////////////////////////////////////////
    public void EventResetTimer(float timePaused = 0f)
    {
        // Minutes, scaled by 60 below, so the normal delay range is 90 to 210 seconds.
        float randMin = 1.5f;
        float randMax = 3.5f;

        // A pause of at least 210 seconds, or the -1 marker, gives a shorter 45 to 90 second wait.
        // Any shorter pause, including the default 0, draws from the normal 90 to 210 second
        // range.
        if (timePaused >= randMax * 60f  || timePaused == -1f)
        {
            _timeTilNextEvent  = Time.time + UnityEngine.Random.Range(45f, 90f);
        }
        else
        {
            _timeTilNextEvent  = Time.time + UnityEngine.Random.Range(randMin * 60f, randMax * 60f);
        }
    }

    /////////////////////////////////////////////////////
    void EventSpawnCheck()
    {
        if (GameVars.Instance.DebugNoSpawns)
            return;

        if (_DebugFastMode)
            return;

        // While any overlay, buff or sequence is active, the method returns without touching the
        // timer. An overdue event therefore fires on the first check after the blockers clear.
        if (_currentTapBuff != BuffTapType.none || ShippingBox.isHolding
         || Avatar.Instance.isCustomizerOpen  || RandomEvent.Instance.isVisible 
         || TimeTravelSequence.isTraveling || MapSystem.isMapOpen || BoostPanel.isActive)
        {
            return;
        }

        if (Time.time < _timeTilNextEvent)
            return;

        // Check if can really show random event
        if (TaskSystem.Instance.AllowRandomEvents() == false || MyUnityIAP._isProcessing == true)
        {
            // When the task system refuses events or a purchase is being processed, the next try
            // is pushed back 10 seconds instead of polling every frame.
            _timeTilNextEvent = Time.time + 10f;
            return;
        }

        RandomEvent.Instance.Show();
    }

    /////////////////////////////////////////////////////
    public bool GeneralSpawnItemCheck(bool bIgnoreDebugNoSpawns = false )
    {
        // The ignore flag lets a caller spawn even while DebugNoSpawns is set.
        if (GameVars.Instance.DebugNoSpawns && bIgnoreDebugNoSpawns == false)
        {
            if (GameVars.Instance.DebugEditorMode == false)
            {
                // Post-increment means the warning is logged only while the counter runs 0 to 4,
                // so at most five times.
                if (iWarningAlerts++ < 5)
                    D.LogW("GeneralSpawnItemCheck - Skipping Spawn - DebugNoSpawns is set");
            }
            return false;
        }

        // if these aren't set then bail
        if (SmartPhone.Instance == null || PopupWindow.Instance == null || RandomEvent.Instance == null || Avatar.Instance == null || TaskSystem.Instance == null) 
            return false;

        // Any open phone, popup, random event, customizer, tap buff, time travel, or a task-system
        // refusal blocks item spawns. The singletons were null-checked just above, so these member
        // reads are guarded.
        if (SmartPhone.Instance.isPhoneOpen || _currentTapBuff != BuffTapType.none || PopupWindow.Instance.isVisible 
            || RandomEvent.Instance.isVisible || Avatar.Instance.isCustomizerOpen || TaskSystem.Instance.AllowItems() == false || TimeTravelSequence.isTraveling)
        {
            return false;
        }

        return true;
    }

    /////////////////////////////////////////////////////
    public void BoxSpawnCheck()
    {
        // Is parent visible currently
        if (_bBoxUp || _BoxParent.gameObject.activeSelf == true)
            return;

        // Runs only when no box is up and its parent is inactive. Both are set together at the end
        // of this method.
        if (GeneralSpawnItemCheck() == false)
            return;

        // Check time
        if (Time.time < _timeTilNextBox && _DebugFastMode == false && ShippingBox.isFastAutoMode == false)
            return;

        // Simulate the next few possible seconds of typical smartphone usage, some taps + passive per sec, ocassional event or bigger task bonus type rewards
        if (_DebugFastMode)
        {
            // Fast mode pretends 2 to 18 seconds went by per box. It adds passive income and eight
            // taps per simulated second, and shortens the remaining passive-buff time by the same
            // amount.
            float timeToSimulate = UnityEngine.Random.Range(2f, 18f);
            _DebugTimePassed += timeToSimulate;
            _timeBuffPassiveFinished -= timeToSimulate;

            // The int cast drops the fraction, so 5.7 simulated seconds earn five seconds of
            // passive income.
            _currentBTC += _biPassiveBTCAdjusted * (int)timeToSimulate;

            BigInteger biTapValue = 0;
            if (_fTapValue > 0f)
            {
                // Fractional tap values are computed in floating point before conversion. Whole
                // tap values are multiplied as BigInteger with the seconds truncated to an int.
                biTapValue = new BigInteger( (_fTapValue * timeToSimulate) * 8d);
            }
            else
            {
                biTapValue = _biTapValue * (int)timeToSimulate * 8;
            }
            _currentBTC += biTapValue;
            D.Log("Simulated Tap Value: {0}", QuameFen.SizeSuffixBig(biTapValue, "{0:0.##}"));
            D.Log("Simulation Added Time: {0:0.0} PassiveBTC: {1}", timeToSimulate, QuameFen.SizeSuffixBig(_biPassiveBTCAdjusted * (int)timeToSimulate, "{0:0.##}"));
        }

        if (_DebugFastMode)
        {
            _DebugBoxClicksForRandom++;
            // After more than 150 simulated seconds since the last random event, it shows one
            // instead of the box. It also resets the box timer and restarts the 150-second window.
            if ((_DebugTimePassed - _DebugTimeSinceLastRandom) > 150f)
            {
                _DebugBoxClicksForRandom = 0;
                BoxResetTimer();
                D.Log("Time Since Last Random: {0:0.0}", _DebugTimePassed - _DebugTimeSinceLastRandom);
                _DebugTimeSinceLastRandom = _DebugTimePassed;
                RandomEvent.Instance.Show();
                return;
            }
        }

        // The flag and the active parent are what the guard at the top of this method tests, so no
        // second box appears until something clears both.
        _bBoxUp = true;
        _BoxParent.gameObject.SetActive(true);
    }

    /////////////////////////////////////////////////////
    public void SpawnCoin(CoinSourceType sourceType, SpawnMode mode, long uSpawn = 0, GameObject goSpawnPoint = null, BigInteger biValue = default(BigInteger), bool giveValue = true)
    {
        ////////////
        if (mode == SpawnMode.normalTap)
        {
            // Tap statistics and the last-tap time are updated before the fast-tap shortcut below,
            // so they count every tap.
            _realTapsSinceLast++;
            _StatMiningTapsAllTime++;
            _StatMiningTapsThisSession++;
            _timeLastTap = Time.time;

            if (_currentTapsPerSec >= GameVars.TypingFastPerSec)
            {
                Avatar.Instance.CharacterTypingSetSpeed(CharacterTypingSpeed.fast);
            }
            else
            {
                Avatar.Instance.CharacterTypingSetSpeed(CharacterTypingSpeed.normal);
            }

            // Measured as taps since the last speed update divided by seconds since then. For
            // example, 12 taps over 0.5 s gives 24, which takes the fast path.
            float realTapPerSec = _realTapsSinceLast / (Time.time - _timeLastSpeedUpdate);
            // At 20 or more taps per second, no pooled coin is spawned. One particle is emitted
            // toward the coin counter and the tap is credited immediately through TapNewAdd,
            // skipping the animation.
            if (_currentTapsPerSec >= 20f || realTapPerSec >= 20f)
            {
                ParticleSystem ps2 = _particleCoinTap2;
                ps2.transform.LookAt(_sprCoinUI.transform, Vector3.forward);
                ps2.gameObject.SetActive(true);
                ps2.transform.localPosition = new Vector3(85, -30, 0);
                ps2.Emit(1);
                TapNewAdd();
                return;
            }
        }

        GameObject goSpawn;
        if (mode == SpawnMode.spawnHyperbit)
        {
            _hyperbitSpawned++;
            // Hyperbits use their own prefab but share the "Coins" pool, which is also where the
            // completion callback returns them.
            Transform fetchedObject = PoolManager.Pools["Coins"].Spawn(_pfHyperbit);
            goSpawn = fetchedObject.gameObject;

            // A drop of two or more hyperbits plays the sound with 1.5 instead of 1 as its last
            // argument.
            if (uSpawn >= 2)
            {
                SoundManager.PlaySound(SoundName.HyperbitDrop, 1f, 1.5f);
            }
            else
            {
                SoundManager.PlaySound(SoundName.HyperbitDrop, 1f, 1f);
            }

        }
        else
        {
            Transform fetchedObject = PoolManager.Pools["Coins"].Spawn(_pfCoinSpawn);
            goSpawn = fetchedObject.gameObject;
        }

        // A given spawn point is used in world space. Otherwise the fixed _CoinSpawnPoint is
        // applied as a local position.
        if (goSpawnPoint != null)
            goSpawn.transform.position = goSpawnPoint.transform.position;
        else
            goSpawn.transform.localPosition = _CoinSpawnPoint;

        UISprite spr = goSpawn.GetComponent<UISprite>();
        UILabel lblCoin = goSpawn.GetComponentInChildren<UILabel>();

        // Pooled objects come back with whatever the last animation left: scale 0.6, changed
        // colours, a flipped pivot. So scale, colour, pivot and label offset are reset on every
        // spawn.
        goSpawn.transform.localScale = Vector3.one;
        spr.color = Color.white;
        spr.transform.localScale = Vector3.one;

        if (mode == SpawnMode.spawnHyperbit)
        {
           lblCoin.color = Color.green;
        }
        else
        {
            lblCoin.color = Color.white;
        }

        lblCoin.transform.localScale = Vector3.one;
        lblCoin.pivot = UIWidget.Pivot.Left;
        lblCoin.transform.localPosition = new Vector3(21, 0, 0);
        // Reward spawns are drawn at depth 120, above the depth-100 coins from taps and passive
        // income.
        if (mode != SpawnMode.showPassive && mode != SpawnMode.normalTap)
        {
            spr.depth = 120;
            lblCoin.depth = 120;
        }
        else
        {
            spr.depth = 100;
            lblCoin.depth = 100;
        }

        float randX = 0;
        Vector3 posAnimTo;
        Vector3 posTarget;
        float fAnimTime = 0.50f;
        BigInteger biPassiveBonus = 0;
        if (mode == SpawnMode.spawnHyperbit)
        {
            posAnimTo = _sprHyperbitUI.transform.position;

            // More than two hyperbits draws the coin at double size, otherwise at 1.5×. Above
            // five, a particle spray is added as well.
            if (uSpawn > 2)
            {
                spr.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
            }
            else
            {
                spr.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            }

            lblCoin.text  = string.Format("+{0}", uSpawn);
            // Hyperbits drift 50 to 100 units left and 100 up before flying to the counter.
            posTarget     = new Vector3(goSpawn.transform.localPosition.x + UnityEngine.Random.Range(-100f, -50f), goSpawn.transform.localPosition.y + 100f, 0);

            randX           = UnityEngine.Random.Range(0f, 0.2f);
            fAnimTime       = 1f;

            if (uSpawn > 5)
            {
                ParticleSprayHyperbits(goSpawn);
            }
        }
        else
        {
            posAnimTo = _sprCoinUI.transform.position;

            switch (mode)
            {
                case SpawnMode.normalTap:
                    // During a tap buff, the label shows the buffed value in green, matching what
                    // TapNewAdd credits in that state.
                    if (_currentTapBuff == BuffTapType.Tap)
                    {
                        lblCoin.text = string.Format("+{0}", QuameFen.SizeSuffixBig(_biBuffTapValue, "{0:0.##}"));
                        lblCoin.color = Color.green;
                    }
                    else
                    {
                        if (_fTapValue > 0f)
                        {
                            lblCoin.text = string.Format("+{0}", QuameFen.SizeSuffix((decimal)_fTapValue, "{0:0.#}"));
                        }
                        else
                        {
                            lblCoin.text = string.Format("+{0}", QuameFen.SizeSuffixBig(_biTapValue, "{0:0.##}"));
                        }
                    }
                    break;
                case SpawnMode.showPassive:
                    lblCoin.text = string.Format("+{0}", QuameFen.SizeSuffixBig(_biPassiveBTCAdjusted, "{0:0.##}"));
                    break;
                case SpawnMode.spawnCoins:
                    ParticleSprayCoins(goSpawn, false);
                    fAnimTime =  1f;
                    // The bonus is uSpawn seconds' worth of base passive income, shown in green
                    // with a larger coin above BoxBlastXLow.
                    biPassiveBonus = _biPassiveBTCBase * uSpawn;
                    if (uSpawn > GameVars.BoxBlastXLow)
                    {
                        spr.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                        SoundManager.PlaySound(SoundName.CoinBonus, 1f, 1f);
                        lblCoin.color = Color.green;
                    }
                    else
                    {
                        SoundManager.PlaySound(SoundName.CoinNormal, 1f, 1f);
                    }

                    // Floors the bonus at uSpawn. With a zero base rate and uSpawn 12, the coin
                    // still shows and credits 12.
                    if (biPassiveBonus < uSpawn)
                        biPassiveBonus = uSpawn;

                    lblCoin.text = string.Format("+{0}", QuameFen.SizeSuffixBig(biPassiveBonus, "{0:0.##}"));
                    break;
                case SpawnMode.spawnCoinValue:
                    ParticleSprayCoins(goSpawn, true);
                    fAnimTime =  1f;
                    spr.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    // The bonus sound is used once the value reaches 100 seconds of base passive
                    // income.
                    if ( biValue >= (_biPassiveBTCBase * 100))
                    {
                        SoundManager.PlaySound(SoundName.CoinBonus, 1f, 1f);
                    }
                    else
                    {
                        SoundManager.PlaySound(SoundName.CoinNormal, 1f, 1f);
                    }
                    lblCoin.color = Color.green;
                    lblCoin.text = string.Format("+{0}", QuameFen.SizeSuffixBig(biValue, "{0:0.##}"));
                    break;
                // A loss only shows a red "-" label here. The deduction happens in the completion
                // callback as BitcoinChange(-biValue).
                case SpawnMode.loseCoins:
                    fAnimTime =  1f;
                    spr.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    lblCoin.color = Color.red;
                    lblCoin.text = string.Format("-{0}", QuameFen.SizeSuffixBig(biValue, "{0:0.##}"));
                    break;

            }

            posTarget = new Vector3(  goSpawn.transform.localPosition.x + UnityEngine.Random.Range(-25f, 25f),
                                      goSpawn.transform.localPosition.y + 100f, 
                                      0);

            randX = UnityEngine.Random.Range(-0.1f, 0.3f);
        }

        // With an explicit spawn point, the drift is fixed at 25 units toward the screen centre.
        // On the right half (x > 0), the label also flips to the coin's left side so the text
        // points inward.
        if (goSpawnPoint != null)
        {
            if (goSpawnPoint.transform.position.x > 0)
            {
                lblCoin.pivot = UIWidget.Pivot.Right;
                lblCoin.transform.localPosition = new Vector3(-21, 0, 0);
                posTarget = new Vector3(  goSpawn.transform.localPosition.x + -25f,
                                          goSpawn.transform.localPosition.y + 100f, 
                                          0);
            }
            else
            {
                posTarget = new Vector3(  goSpawn.transform.localPosition.x + 25f,
                                          goSpawn.transform.localPosition.y + 100f, 
                                          0);
            }
        }

        // Above 20 taps per second, tap labels are blanked to avoid a pile of overlapping numbers.
        // Note that the shortcut above already returns at 20 or more.
        if (_currentTapsPerSec > 20f && mode == SpawnMode.normalTap)
        {
            lblCoin.text = string.Empty;
        }

        /////////
        spr.alpha = 0f;
        // Fades the sprite in over 0.5 s while it rises.
        LeanTween.value(spr.gameObject, delegate(float val) {
            spr.alpha = val; }, 0f, 1f, 0.5f);

        ///////////////////////////////////////////
        LeanTween.moveLocal(goSpawn, posTarget, fAnimTime).setEase(LeanTweenType.easeOutSine).setOnComplete(delegate() 
        { 
            // Once the rise ends, plain taps, passive coins and coin bonuses of 20 or fewer lose
            // their label before the flight. Hyperbits, losses and fixed-value coins keep theirs.
            if (mode != SpawnMode.spawnHyperbit && uSpawn <= 20 && mode != SpawnMode.loseCoins && mode != SpawnMode.spawnCoinValue)
                lblCoin.text = string.Empty;

            // Coins from an explicit spawn point fly straight, without the random sideways offset
            // in the curve's middle point.
            if (goSpawnPoint != null)
                randX = 0;

            LeanTween.scale(goSpawn, new Vector3(0.6f, 0.6f, 1f), fAnimTime - 0.1f).setEase(LeanTweenType.easeOutSine);
            // The first and last points are doubled because the spline uses its end points as
            // control points. That way the curve starts at the coin and ends exactly on the
            // counter. The middle point at y 0.65 bends the path.
            Vector3[] path = new Vector3[5];
            path[0] = goSpawn.transform.position;
            path[1] = goSpawn.transform.position;
            path[2] = new Vector3( posAnimTo.x + randX,  0.65f, 0);
            path[3] = posAnimTo;
            path[4] = posAnimTo;
            LeanTween.moveSpline(goSpawn, path, fAnimTime).setEase(LeanTweenType.easeOutSine).setOnComplete( delegate() 
            { 
                // Value is granted only when the flight completes, so anything that stops the
                // tween first also skips the credit. With giveValue false the coin is only visual,
                // and showPassive never credits here.
                if (giveValue)
                {
                    switch (mode)
                    {
                        case SpawnMode.normalTap:
                            TapNewAdd();
                            break;

                        case SpawnMode.spawnHyperbit:
                            HyperbitChange(sourceType, uSpawn);
                            break;

                        case SpawnMode.spawnCoins:
                            BitcoinChange(biPassiveBonus);
                            break;

                        case SpawnMode.spawnCoinValue:
                            BitcoinChange(biValue);
                            break;

                        case SpawnMode.loseCoins:
                            BitcoinChange(-biValue);
                            break;
                    }
                }

                // Despawned in every mode after crediting, ready for the reset at the top of the
                // next spawn.
                PathologicalGames.PoolManager.Pools["Coins"].Despawn(goSpawn.transform);    // Return to pool
            } );
        } );
    }

    /////////////////////////////////////////////////////
    public void ParticleCoinBuy(GameObject goSpawnPoint)
    {
        // Both overloads reuse one particle system, moving it and restarting it, so overlapping
        // calls share one effect.
        ParticleSystem ps = _particleCoinBuy;
        ps.transform.position = goSpawnPoint.transform.position;
        ps.gameObject.SetActive(true);
        ps.Play();
    }

    /////////////////////////////////////////////////////
    public void ParticleCoinBuy(Vector2 spawnPoint)
    {
        ParticleSystem ps = _particleCoinBuy;
        ps.transform.position =  (Vector3)spawnPoint;
        ps.gameObject.SetActive(true);
        ps.Play();
    }

    /////////////////////////////////////////////////////
    public void ParticleHbBuy(GameObject goSpawnPoint, int amount)
    { 
        // Caps the burst at 50 particles, whatever amount is asked for.
        if (amount > 50)
            amount = 50;

        ParticleSystem ps = _particleHbBuy;
        ps.transform.position = goSpawnPoint.transform.position;
        ps.gameObject.SetActive(true);
        ps.Emit(amount);
    }

    /////////////////////////////////////////////////////
    public void ParticleSprayCoins(GameObject goSpawnPoint, bool bForceCoinParticle)
    {
        Material matNew = null;
        // MainModule is a struct that writes through to its particle system, so these two copies
        // both change _particleCoinSpray.
        var psMain = _particleCoinSpray.main;
        psMain.startColor = UnityEngine.Color.white;
        var psMainLayer1 = _particleCoinSpray.main;

        // The material follows the current seasonal event, and some events also set start speed to
        // 1. Any event not listed uses the plain coin material.
        switch (AppStoreEvents._CurrentEventID)
        {
        case AppStoreEvents.EventID.Valentines2016:
            matNew = _materialHeartParticle;
            break;
        case AppStoreEvents.EventID.Easter2016:
            matNew = _materialEggParticles[UnityEngine.Random.Range(0, _materialEggParticles.Length)];
            break;
        case AppStoreEvents.EventID.Halloween2017:
            matNew = _materialCandyParticles[UnityEngine.Random.Range(0, _materialCandyParticles.Length)];
            psMainLayer1.startSpeed = new UnityEngine.ParticleSystem.MinMaxCurve(1.0f);
            break;
        case AppStoreEvents.EventID.Christmas2017:
            matNew = _materialXmas2017Particles[UnityEngine.Random.Range(0, _materialXmas2017Particles.Length)];
            psMainLayer1.startSpeed = new UnityEngine.ParticleSystem.MinMaxCurve(1.0f);
            break;
        case AppStoreEvents.EventID.Summerfest2018:
            matNew = _materialBeachBallParticle[UnityEngine.Random.Range(0, _materialBeachBallParticle.Length)];
            psMainLayer1.startSpeed = new UnityEngine.ParticleSystem.MinMaxCurve(1.0f);
            break;
        case AppStoreEvents.EventID.Halloween2018:
            matNew = _materialCandyParticles[UnityEngine.Random.Range(0, _materialCandyParticles.Length)];
            psMainLayer1.startSpeed = new UnityEngine.ParticleSystem.MinMaxCurve(1.0f);
            break;
        case AppStoreEvents.EventID.Christmas2018:
            matNew = _materialXmas2017Particles[UnityEngine.Random.Range(0, _materialXmas2017Particles.Length)];
            psMainLayer1.startSpeed = new UnityEngine.ParticleSystem.MinMaxCurve(1.0f);
            break;
        case AppStoreEvents.EventID.Valentines2019:
            matNew = _materialHeartParticle;
            break;
        default:
            matNew = _materialCoinParticle;
            break;
        }

        // Fixed-value rewards always spray plain coins, whatever event is running.
        if (bForceCoinParticle)
        {
            matNew = _materialCoinParticle;
        }

        // The renderer's material is swapped only when it differs from the last one used. Each
        // swap is followed by a Reset call on its SetRenderQueue component.
        if (_matLastUsedParticleSpray != matNew)
        {
            _matLastUsedParticleSpray = matNew;
            _particleCoinSpray.GetComponent<ParticleSystemRenderer>().material = matNew;
            _particleCoinSpray.GetComponent<SetRenderQueue>().Reset();
        }

        ParticleSystem ps = _particleCoinSpray;
        ps.transform.position = goSpawnPoint.transform.position;
        ps.gameObject.SetActive(true);
        ps.Play();
    }

    /////////////////////////////////////////////////////
    public void ParticleSprayHyperbits(GameObject goSpawnPoint)
    {
        ParticleSystem ps = _particleHbSpray;
        ps.transform.position = goSpawnPoint.transform.position;
        ps.gameObject.SetActive(true);
        ps.Play();
    }

    /////////////////////////////////////////////////////
    void TapNewAdd()
    {
        ///////////
        if (_currentTapBuff == BuffTapType.Tap)
        {
            // During a tap buff, the buffed value goes to the balance, the buff total, the
            // since-last total and the task total, and the fractional counter is cleared.
            _fTapTotalSinceLast = 0;
            _biTapTotalSinceLast += _biBuffTapValue;
            _biTapBuffTotal += _biBuffTapValue;
            _currentBTC += _biBuffTapValue;
            _biTapTaskValue += _biBuffTapValue;
        }
        else
        {
            if (_fTapValue > 0f)
            {
                _fTapTotalSinceLast += _fTapValue;

                // Fractional tap values build up in _perTapLeftover and only whole units reach the
                // balance. At 0.4 per tap the leftover runs 0.4, 0.8, 1.2; then 1 is credited and
                // 0.2 carries over.
                _perTapLeftover += _fTapValue;
                if (_perTapLeftover >= 1f)
                {
                    _perTapLeftoverFloor = Mathf.Floor(_perTapLeftover);
                    _currentBTC += new BigInteger(_perTapLeftoverFloor);
                    _perTapLeftover -= _perTapLeftoverFloor;
                    _biTapTaskValue += new BigInteger(_perTapLeftoverFloor);
                }
            }
            else
            {
                _fTapTotalSinceLast = 0;
                _biTapTotalSinceLast += _biTapValue;
                _currentBTC += _biTapValue;
                _biTapTaskValue += _biTapValue;
            }
        }
    }

    /////////////////////////////////////////////////////
    public bool BitcoinCheck(BigInteger biPrice, bool bSilent = false)
    {
        // DebugAllFree approves every non-silent check. Silent checks still compare real funds.
        if (GameVars.Instance.DebugAllFree && bSilent == false)
            return true;

        // Calc New Value
        BigInteger biCurrentWithBtcAdded = _currentBTC;
        // Amounts still queued in _biAddValues by BitcoinChange count as owned, so a large reward
        // can be spent before it has been applied to _currentBTC.
        foreach (BigInteger val in _biAddValues)
            biCurrentWithBtcAdded += val;

        // Check If Enough
        if (biPrice > biCurrentWithBtcAdded)
        {
            if (bSilent == true)
                return false;

             // Notify User
            BigInteger biNeed = biPrice - biCurrentWithBtcAdded;
            SoundManager.PlaySound(SoundName.UIError, 1f, 1f);
            string strTemp = string.Format("You need {0} more\nbitcoins for that.\n\nGet more with a Supercharge?", QuameFen.SizeSuffixBig(biNeed, "{0:0.##}"));
            // On a shortfall the popup shows the missing amount. Button 3, the "YES!" choice,
            // opens the supercharge store.
            PopupWindow.Instance.Show(PopupWindowStyle.Phone, string.Empty, strTemp,  string.Empty, "NAH", string.Empty, "YES!", delegate (int btnID, string btnStr) 
            { 
                if (btnID == 3) // yes
                    SmartPhone.Instance.OpenExternalApp(BBAppSelection.StoreSupercharge);
            }, string.Empty , string.Empty, string.Empty);

            return false;
        }
        else
            return true;
    }

    /////////////////////////////////////////////////////
    public void BitcoinChange(BigInteger biChange)
    {
        // With DebugAllFree, spending is ignored but gains still apply.
        if (biChange < 0 && GameVars.Instance.DebugAllFree)
            return;

        // Add Value Directly
        if ((biChange > 0 && biChange < 100) || (biChange < 0 && biChange > -100))
        {
            // Changes strictly between -100 and 100 are applied at once and the label is
            // refreshed. Zero and anything larger in size go to the queue.
            _currentBTC += biChange;
            UpdateBTC();
        }
        // Add Value Delayed
        else
        {
            // Pending queued amounts are merged into this change before re-splitting, so nothing
            // already owed is lost. For example, 250 with an empty queue becomes ten entries of
            // 25.
            foreach (BigInteger val in _biAddValues)
                biChange += val;

            _biAddValues.Clear();

            BigInteger biToAdd = biChange / 10;
            for (int i = 0; i < 10; i++)
            {
                _biAddValues.Add(biToAdd);
            }
        }
    }

    /////////////////////////////////////////////////////
    public void HyperbitChange(CoinSourceType type, long hb)
    {
        // The counter tween animates _hbFrom, so it starts from the current total before the
        // change is added.
        _hbFrom = (int)_currentHyperbit;
        _currentHyperbit += hb;
        // The new total is saved to encrypted prefs at once, before the counter animation.
        this.SettingSavePrefsEnc(SaveKeys.currentHyperbit, _currentHyperbit);

        // Gains are reported as a resource source labelled with the coin source type. Spends are
        // not reported here.
        if (hb > 0)
            GameAnalytics.NewResourceEvent(  GAResourceFlowType.Source, "Hyperbits", (float)hb, "NA", type.ToString());

        if (hb > 0)
        {
            // Lifetime totals are kept as int. A change of zero falls into the spent branch and
            // adds nothing.
            MySettings.Save(SaveKeys.totalHyperbitsEarned, MySettings.Load(SaveKeys.totalHyperbitsEarned, 0) + (int)hb);
			AmplitudeAnalyticsAdapter.instance.upTotalHyperbitsEarned += (int)hb;
		}
        else
        {
            MySettings.Save(SaveKeys.totalHyperbitsSpent, MySettings.Load(SaveKeys.totalHyperbitsSpent, 0) + (int)Mathf.Abs(hb));
			AmplitudeAnalyticsAdapter.instance.upTotalHyperbitsSpent += (int)Mathf.Abs(hb);
		}

        _hbTo = (int)_currentHyperbit;
        float val = 1.5f; // seconds
        // Changes of one or two hyperbits count up in 0.5 s, larger ones in 1.5 s.
        if (Math.Abs(hb) < 3)
            val = 0.5f;

        // Kills any running counter tween first, so two overlapping changes don't fight over
        // _hbFrom and the display ends on the newest total.
        HOTween.Kill("HyperbitCounterAnim");
        // HOTween looks up _hbFrom by name, so renaming that field breaks the animation. Each
        // update writes the in-between value to the label.
        HOTween.To(this, val, new TweenParms().Prop("_hbFrom", _hbTo).Ease(EaseType.EaseOutQuint).Id("HyperbitCounterAnim").OnUpdate( delegate(TweenEvent data) 
        {
            _LabelHyperbit.text = string.Format("{0}", _hbFrom);
        }));
    }

    /////////////////////////////////////////////////////
    public void HyperbitUpdate(bool bSave = false)
    {
        // Shows the total directly with no animation and can also save it, for use where the value
        // was set without HyperbitChange.
        _LabelHyperbit.text = string.Format("{0}", _currentHyperbit);
        if (bSave == true)
            this.SettingSavePrefsEnc(SaveKeys.currentHyperbit, _currentHyperbit);
    }

    /////////////////////////////////////////////////////
    void UpdateBTC()
    {
        // Class with some formating to bitcoin numbers
        _LabelBTC.text = QuameFen.SizeSuffixBig(_currentBTC, "{0:0.000}");
    }

    /////////////////////////////////////////////////////
    public void DebugFastModeToggle()
    {
        // Turning fast mode on also turns on debug stats, and the debug timer label is shown only
        // while fast mode is active.
        _DebugFastMode = !_DebugFastMode;
        GameVars.Instance.DebugStats = true;
        _LabelDebugTimer.gameObject.SetActive(_DebugFastMode);
    }

    /////////////////////////////////////////////////////
    public void DebugReset()
    {
        // Restarts the debug run at day 1, recalculates passive income, saves everything and sets
        // _lHBCurrent to 0.
        GameVars.Instance.DebugStats = true;
        _DebugDaysPassed = 1;
        DebugResetDayCounters();
        CalculatePassiveBTC();
        SettingsDBSaveAll();
        _lHBCurrent = 0;
    }

    /////////////////////////////////////////////////////
    void DebugResetDayCounters()
    {
        // Clears the box-click, simulated-time, random-event and offline counters used by the
        // fast-mode simulation.
        _BoxClicks = 0;
        _DebugBoxClicksForRandom = 0;
        _DebugTimePassed = 0f;
        _DebugTimeSinceLastRandom = 0;
        _DebugAwardOfflineCounter = 0;
        _DebugTimeOffline = TimeSpan.FromSeconds(0);
    }

    /////////////////////////////////////////////////////
    public void DebugNextDay(bool bAwardHb)
    {
        GameVars.Instance.DebugStats = true;
        _DebugDaysPassed++;
        DebugResetDayCounters();

        if (bAwardHb)
        {
            // A rewarded day plays the full hyperbit spawn animation, which credits 27 hyperbits
            // when it completes, and fills _lHBCurrent to _lHBCap. An unrewarded day sets
            // _lHBCurrent to 0.
            SpawnCoin(CoinSourceType.Debug, SpawnMode.spawnHyperbit, 27, null);
            _lHBCurrent = _lHBCap;
        }
        else
            _lHBCurrent = 0;

        // Daily caps are reset before the "Next Day!" popup shows the new day number.
        DailyCapResets();
        PopupWindow.Instance.ShowMsg(PopupWindowStyle.Phone, "Next Day!", "Start Day " + _DebugDaysPassed, null);
    }
}
