/*
 * Two-state button that shows one group of objects when on and another when off, and starts on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace zenvivel
{
    public class Toggle : MonoBehaviour
    {
        [SerializeField]
        private List<GameObject> m_onSprite;
        [SerializeField]
        private List<GameObject> m_offSprite;

        private Image m_toggleImage;

        public bool IsOn = true;

        public UnityEvent OnChangeValue;

        void Awake()
        {
            m_toggleImage = GetComponent<Image>();
            UpdateSprites();
        }

        public void UpdateSprites()
        {
            m_onSprite.ForEach(f => f.SetActive(IsOn));
            m_offSprite.ForEach(f => f.SetActive(!IsOn));
        }

        public void OnClick()
        {
            // Flips the state, redraws, then fires OnChangeValue with no argument; listeners read
            // IsOn to learn the new state.
            IsOn = !IsOn;

            UpdateSprites();

            if(OnChangeValue != null)
            {
                OnChangeValue.Invoke();
            }
        }
    }
}
