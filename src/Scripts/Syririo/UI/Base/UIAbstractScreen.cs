/*
 * Base for screens shown and hidden by switching the _root object on and off. IsHidden tracks the
 * last call, and OnShown or OnClose fires after the switch.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Scripts.Syririo.UI.Base
{
	public abstract class UIAbstractScreen : MonoBehaviour
	{
		public event UnityAction<UIAbstractScreen> OnClose;

		public event UnityAction<UIAbstractScreen> OnShown;

		public virtual void Show(object args = null)
		{
			this.IsHidden = false;
			this._root.gameObject.SetActive(true);
			this.OnShown?.Invoke(this);
		}

		public virtual void Hide()
		{
			this.IsHidden = true;
			this._root.gameObject.SetActive(false);
			this.OnClose?.Invoke(this);
		}

		/// <summary>
		/// Starts as true, so a screen counts as hidden until Show runs, whatever state _root has
		/// in the scene.
		/// </summary>
		public bool IsHidden = true;

		[SerializeField]
		protected Transform _root;
	}
}
