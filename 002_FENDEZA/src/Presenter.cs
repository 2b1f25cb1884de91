using System;

public abstract class Presenter<T> where T : FENDEZA.View
{
    /// <summary>
    /// Static, so it is shared by every presenter with the same T. BindView on any of them replaces
    /// it for all of them.
    /// </summary>
    public static T _view;

    protected Presenter( ) {
    }

    public abstract void Init( );

    /// <summary>
    /// 视图 刷新
    /// </summary>
    public abstract void OnRefresh( );
    /// <summary>
    /// 视图显示
    /// </summary>
    public abstract void OnShow( );
    /// <summary>
    /// 视图退出
    /// </summary>
    public abstract void OnExit( );
    /// <summary>
    /// 视图关闭
    /// </summary>
    public abstract void OnClose( );
    /// <summary>
    /// 视图隐藏
    /// </summary>
    public abstract void OnHide( );
    /// <summary>
    /// 视图更新
    /// </summary>
    public abstract void OnUpdate( );

    public void BindView( UnityEngine.GameObject view ) {
        // T needs a public parameterless constructor because Activator creates it.
        _view = (T)Activator.CreateInstance( typeof( T ) );
        _view.Init( view );
    }


    /// <summary>
    /// 视图显示 再次显示 在隐藏之后
    /// </summary>
    public virtual void Show( ) {
        // BindView must run first, since _view is null until then.
        _view.Show( );
    }

    /// <summary>
    /// 视图关闭 再次关闭需重新打开
    /// </summary>
    public virtual void Close( ) {
        _view.Close( );
    }

    /// <summary>
    /// 视图隐藏 再次显示在Show
    /// </summary>
    public virtual void Hide( ) {
        _view.Hide( );
    }
    public virtual void OnDestory( ) {
        // Clears the shared static view, so other presenters of the same T lose it too.
        _view = null;
    }
}
