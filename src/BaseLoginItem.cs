/*
 * Abstract base for login UI items: login and logout only switch the protected state between
 * logged and not logged, and the other hooks are empty for subclasses to override.
 */
using UnityEngine;

public abstract class BaseLoginItem : MonoBehaviour {
    protected LoginState state;
    public virtual void SelectServer() {
        
    }
    public virtual void Refresh() {
       
    }
    public virtual void login() {
         state = LoginState.Has_logged;
    }

    public virtual void logout() {
        state = LoginState.Not_logged;
    }

    public virtual void AutoLogin() {

    }
}
