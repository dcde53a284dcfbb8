/*
 * Base for a social manager in which every init, game-loop and social hook is an empty virtual
 * method, so it does nothing until a subclass overrides the calls it needs.
 */
using UnityEngine;

namespace LorvaTor
{
    public class SocialManagerBase : LifeCycleAttacher, IInitializationEvents, IGameLoopEvents, ISocialEvents
    {
        /// <summary>
        /// Returns -2400, lower than the -1900 and -1 returned by the remote settings and scene
        /// managers.
        /// </summary>
        protected override int GetExecutionOrder() { return -2400; }

        /// <summary>
        /// Login receives the platform to sign in to, and the base ignores it.
        /// </summary>
        public virtual void Login(eSocialPlatform i_SocialPlatform) { }

        public virtual void Logout() { }

        public virtual void OnGame_ModeSelection(eGameMode i_GameMode)
        {        
        }

        public virtual void OnGame_Start()
        {
        }
        
        public virtual void OnGame_Reset()
        {
        }

        public virtual void OnGame_Pause()
        {        
        }

        public virtual void OnGame_UnPause()
        {
        }

        public virtual void OnGame_Continue()
        {
        }

        public virtual void OnGame_OnGamePreOver()
        {
        }

        public virtual void OnGame_OnGameOver()
        {
        }

        public virtual void OnSocial_FacebookLogin()
        {
        }

        public virtual void OnSocial_GameCenterLogin()
        {   
        }

        public virtual void OnSocial_GooglePlayLogin()
        {
        }

        public virtual void OnInit_AppLaunch()
        {
        }
        public virtual void OnInit_Init()
        {        
        }
    }
}
