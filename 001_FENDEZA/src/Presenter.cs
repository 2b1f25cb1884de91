/*
 * Generic base for window presenters that forward Show, Close and Hide to a View of type T and
 * leave lifecycle hooks to subclasses. The view field is static, so every presenter with the same
 * T shares one view, and the last BindView call replaces it.
 */
using FENDEZA;
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class Presenter<T> where T : View
{
    public static T _view = null;

    public void BindView(GameObject view)
    {
        // T is created through Activator with its parameterless constructor and then initialized
        // with the scene GameObject.
        _view = (T)System.Activator.CreateInstance(typeof(T));
        _view.Init(view);
    }

    public virtual void Show()
    {
        _view.Show();
    }

    public virtual void Close()
    {
        _view.Close();
    }
    public virtual void Hide()
    {
        _view.Hide();
    }
    public virtual void OnDestory()
    {
        // The shared view is reset to null, so Show, Close or Hide before the next BindView would
        // dereference null.
        _view = default(T);
    }
    
    public abstract void Init();
    public abstract void OnRefresh();
    public abstract void OnShow();
    public abstract void OnExit();
    public abstract void OnClose();
    public abstract void OnHide();
    public abstract void OnUpdate();
}
