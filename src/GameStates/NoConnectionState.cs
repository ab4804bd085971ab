/*
 * While there is no connection, the no-connection screen is shown and the loader hidden. The
 * screen is hidden again on exit, and the try-again button sends the game back to the init state.
 */
using UnityEngine;

namespace GameStates
{
    public class NoConnectionState : BaseState
    {
        public override void Enter()
        {
            base.Enter();

            noConnectionScreenController.Show();
            loaderController.Hide();
        }
        public override void Exit()
        {
            base.Exit();

            noConnectionScreenController.Hide();
        }

        public void OnTryAgainButtonClickEvent()
        {
            gameController.ToInitState();
        }

        protected override void AddListeners()
        {
            // The event is static, so the handler must be removed in RemoveListeners or it keeps
            // firing after the state is left.
            NoConnectionScreenController.TryAgainButtonClickEvent += OnTryAgainButtonClickEvent;
        }

        protected override void RemoveListeners()
        {
            NoConnectionScreenController.TryAgainButtonClickEvent -= OnTryAgainButtonClickEvent;
        }
    }
}
