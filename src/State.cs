using UnityEngine;

/// <summary>
/// A state of a StateMachine. Its listeners are added on Enter and removed on Exit, so a state
/// only hears the static events while it is the current one.
/// </summary>
public class State : MonoBehaviour
{
    public virtual void Enter()
    {
        AddListeners();
    }

    public virtual void Exit()
    {
        RemoveListeners();
    }

    /// <summary>
    /// Called every frame while the state is current.
    /// </summary>
    public virtual void Play()
    {
    }

    /// <summary>
    /// Called every physics step while the state is current.
    /// </summary>
    public virtual void FixedPlay()
    {
    }

    protected virtual void AddListeners()
    {
    }

    protected virtual void RemoveListeners()
    {
    }
}
