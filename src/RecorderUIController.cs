/*
 * Links a toggle to OnStartRecordChange. Awake subscribes to the toggle's change event, and each
 * change passes the toggle's current IsOn to subscribers. ChangeText sets the status or path
 * label.
 */
using zenvivel;
using System;
using TMPro;
using UnityEngine;

public class RecorderUIController : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI     m_pathText;
    [SerializeField]
    private Toggle              m_startStopToggle;
    
    public Action<bool>         OnStartRecordChange;

    void Awake()
    {
        m_startStopToggle.OnChangeValue.AddListener(OnStartStopChange);
    }

    void OnStartStopChange()
    {
        if (OnStartRecordChange != null)
        {
            OnStartRecordChange(m_startStopToggle.IsOn);
        }
    }

    public void ChangeText(string text)
    {
        m_pathText.text = text;
    }
}
