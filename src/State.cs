/*
 * Base for AI behaviours. MoveController calls OnEnterState once on switching, OnUpdate every
 * frame and OnExitState before replacing the state.
 */
using UnityEngine;

public class State
{
    public MoveController moveController;

    public State (MoveController moveController)
    {
        this.moveController = moveController;
    }

    public virtual void OnEnterState()
    {

    }

    public virtual void OnUpdate()
    {

    }

    public virtual void OnExitState()
    {

    }
}
