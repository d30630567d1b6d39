/*
 * Gates a tutorial button on TaskSystem._highestTaskCompleted: the button is disabled at start if
 * that value is below enabledTask, then re-checked every tenth of a second.
 */
using UnityEngine;

public class TutorialButtonDisabler : MonoBehaviour
{
    public UIButton button;
    public int enabledTask;
    private float updateTimer = 0.0f;
    void Start()
    {
        if (TaskSystem._highestTaskCompleted < enabledTask)
        {
            button.isEnabled = false;
        }
    }
    void Update()
    {
        updateTimer += Time.deltaTime;
        if (updateTimer > 0.1f)
        {
            updateTimer = 0;
            // Enabled only on an exact match; with enabledTask 1, the values 0 and 2 disable it
            // and 1 enables it.
            if (TaskSystem._highestTaskCompleted == enabledTask)
            {
                button.isEnabled = true;
            }
            else
            {
                button.isEnabled = false;
            }

            // While disabled, the button shows white at 0 or 2 and gray at any other value.
            if (TaskSystem._highestTaskCompleted == 0 || TaskSystem._highestTaskCompleted == 2)
            {
                button.disabledColor = Color.white;
                button.UpdateColor(true);
            }
            else
            {
                button.disabledColor = Color.gray;
                button.UpdateColor(true);

            }
            // turn off updates after tutorial complete
            if (TaskSystem._highestTaskCompleted >= 3)
            {
                // From 3 on, the button stays enabled and the component removes itself, which ends
                // the polling.
                button.isEnabled = true;
                Destroy(this);
            }
        }
    }
}
