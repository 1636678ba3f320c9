using UnityEngine;

/// <summary>
/// Base of the menu pages. MenuManager creates each page with new and drives it by hand: PlayIn
/// with the page state index to open it, Update every frame, PlayOut when another page is
/// requested, and the switch goes ahead once IsObjectDestroy reports the page object gone.
/// A page holds its prefab instance (m_PageObject), an open popup (m_DialogObject) and the shared
/// menu background (m_BgObject).
/// </summary>
public class MenuPageBase
{
	/// <summary>
	/// Folder of the menu prefabs, as used by MenuUtility.OpenDialog.
	/// </summary>
	private const string PAGE_PATH = "UI/prefab/parts/menu/";

	protected GameObject m_PageObject = null;
	protected GameObject m_DialogObject = null;
	protected GameObject m_BgObject = null;

	public GameObject pageObject { get { return m_PageObject; } }
	public GameObject dialogObject { get { return m_DialogObject; } set { m_DialogObject = value; } }

	public virtual void Update()
	{
	}

	public virtual void PlayIn( int pageStateIndex )
	{
	}

	public virtual void PlayOut()
	{
	}

	public virtual bool IsPlayIn()
	{
		return false;
	}

	public virtual bool IsPlayOut()
	{
		return false;
	}

	public virtual bool IsObjectDestroy()
	{
		return m_PageObject == null;
	}

	/// <summary>
	/// Loads the page prefab under the menu UI panel, named by its path (e.g. "credit/credit").
	/// The page object is always a new copy: the previous one may still be waiting for its
	/// destruction at the end of the frame.
	/// </summary>
	protected void LoadPageObject( string name )
	{
		m_PageObject = GameLoader.Instance().AssetLoadObject( PAGE_PATH + name, MenuManager.Instance().uiPanel, name );
	}

	/// <summary>
	/// The background is shared by the pages, so one already in the scene is used again.
	/// </summary>
	protected void LoadBgObject( string name )
	{
		m_BgObject = GameObject.Find( name );
		if( m_BgObject == null )
		{
			m_BgObject = GameLoader.Instance().AssetLoadObject( PAGE_PATH + name, MenuManager.Instance().uiPanel, name );
		}
	}

	protected void DeletePageObject()
	{
		Destroy( m_PageObject );
		m_PageObject = null;
	}

	/// <summary>
	/// Plays a clip of the page object and samples it at the given time on the same frame, so the
	/// first frame drawn already shows the clip's start pose.
	/// </summary>
	protected void PlayAnimation( string animName, float time = 0.01f )
	{
		m_PageObject.animation.Play( animName );
		m_PageObject.animation[animName].time = time;
		m_PageObject.animation.Sample();
	}

	protected static void Destroy( Object obj )
	{
		Object.Destroy( obj );
	}

	protected static Object Instantiate( Object original )
	{
		return Object.Instantiate( original );
	}
}
