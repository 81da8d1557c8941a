/*
 * Wraps the A/B playback controls, a duration slider and two custom toggles, and re-raises their
 * changes as plain C# events carrying the new value. On Awake it seeds the slider from the saved
 * loop time, or 5 when no save is loaded.
 */
using System;
using zenvivel;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CameraABUIController : MonoBehaviour
{
    [SerializeField]
    private Slider m_sliderSpeeed;

    [SerializeField]
    private zenvivel.Toggle m_startStop;

    [SerializeField]
    private zenvivel.Toggle m_loop;

    [SerializeField]
    private TextMeshProUGUI m_sliderText;

    public Action<bool> OnStartStopChange;

    public Action<bool> OnLoopChange;

    public Action<float> OnSpeedChange;

    /// <summary>
    /// Current slider value, used by the playback as each leg's duration in seconds.
    /// </summary>
    public float Speed
    {
        get
        {
            return m_sliderSpeeed.value;
        }
    }

    void Awake()
    {
        m_sliderSpeeed.onValueChanged.AddListener(OnSliderChanged);

        IxdeviaSave save = SingletonBehaviour<SaveController>.Instance.LoadValues();

        m_sliderSpeeed.value = save != null ? save.LoopTime : 5;

        m_startStop.OnChangeValue.AddListener(OnChangeStartStop);
        m_loop.OnChangeValue.AddListener(OnChangeLoop);
    }

    private void OnChangeLoop()
    {
        if (OnLoopChange != null)
        {
            OnLoopChange(m_loop.IsOn);
        }
    }

    private void OnChangeStartStop()
    {
        if(OnStartStopChange != null)
        {
            OnStartStopChange(m_startStop.IsOn);
        }
    }

    private void OnSliderChanged(float value)
    {
        // The label shows one decimal, so 5 becomes "5.0s".
        m_sliderText.text = value.ToString("0.0") + "s";
        if(OnSpeedChange != null)
        {
            OnSpeedChange(m_sliderSpeeed.value);
        }
    }
}
