using UnityEngine;

/// <summary>
/// Keeps one current state, a component on its own object, and runs it each frame and physics
/// step.
/// </summary>
public class StateMachine : MonoBehaviour
{
    protected State currentState;
    protected State previousState;

    public void ChangeState<T>() where T : State
    {
        // Each state is a component of this object, added the first time it is entered.
        State state = GetComponent<T>();
        if (state == null)
        {
            state = gameObject.AddComponent<T>();
        }

        if (currentState != null)
        {
            currentState.Exit();
        }

        previousState = currentState;
        currentState = state;
        currentState.Enter();
    }

    public void PreviousState()
    {
        if (previousState == null)
        {
            return;
        }

        currentState.Exit();

        State state = previousState;
        previousState = currentState;
        currentState = state;
        currentState.Enter();
    }

    private void Update()
    {
        if (currentState != null)
        {
            currentState.Play();
        }
    }

    private void FixedUpdate()
    {
        if (currentState != null)
        {
            currentState.FixedPlay();
        }
    }
}
