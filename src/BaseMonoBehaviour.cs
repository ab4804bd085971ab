/*
 * Base for objects that are shown and hidden by switching their GameObject's active state.
 */
using UnityEngine;

public class BaseMonoBehaviour : MonoBehaviour
{
    #region Init&Shutdown

    public virtual void Init()
    {
        // Activating once lets Awake and OnEnable run before the object is hidden.
        gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    #endregion

    #region Show&Hide

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    #endregion
}
