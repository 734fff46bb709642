/*
 * Base component for 3D menu items. It places the item relative to an anchor transform, tints its
 * material each frame from the MenuManager colours for its type and state, and switches between
 * hover and normal on mouse events while live. With setStateRecursively set, state and live are
 * pushed to every MenuElement3D in its hierarchy, itself included, so a parent item and its
 * children light up together. Subclasses override the mouse handlers and call the base version
 * first to keep that behaviour.
 */
using UnityEngine;

[RequireComponent (typeof (Renderer))]
public class MenuElement3D : MonoBehaviour
{
	public enum ElementType
	{
		Button,
		Label,
		TextField
	}
	
	public enum HorizontalAlignment
	{
		Left,
		Center,
		Right
	}

	public enum VerticalAlignment
	{
		Top,
		Middle,
		Bottom
	}
	
	/// <summary>
	/// When true, state and live changes fan out to this object and all child elements; when false
	/// only this element changes.
	/// </summary>
	public bool setStateRecursively = true;

	/// <summary>
	/// Mouse handlers here and in subclasses do nothing unless this is true; SubMenuManager sets it
	/// for whole menus during menu switches.
	/// </summary>
	public bool live;

	public HorizontalAlignment horizontalAlignment;
	public VerticalAlignment verticalAlignment;
	public Transform alignRelativeTo;
	public Vector3 rotation;
	public Vector3 offset;
	
	public ElementType type = ElementType.Button;
	[System.NonSerialized]
	public MenuManager menuManager;

	public MenuHelper.State state;
	
	public bool debugDrawings = false;
	
	protected Transform mTransform;
	[System.NonSerialized]
	public Renderer mRenderer;
	
	/// <summary>
	/// Corner points of the rendered area, used only for the gizmo drawing.
	/// </summary>
	private Vector3 topLeft, topRight, bottomLeft, bottomRight;
	private float width, height;
	
	protected virtual void Start()
	{				
		menuManager = GameObject.FindWithTag("MenuRoot").GetComponent<MenuManager>();
		mTransform = transform;
		mRenderer = renderer;

		// Copies this element's authored state and live onto itself and every child element,
		// overriding the children's own inspector values.
		if(setStateRecursively)
		{
			MenuElement3D[] subElements = GetComponentsInChildren<MenuElement3D>();
			foreach(MenuElement3D i in subElements)
			{
				i.state = state;
				i.live = live;
			}
		}
		
	    // Width and height are the renderer bounds measured along this object's local x and y
	    // axes, taken before the object is moved or rotated below.
	    width = transform.InverseTransformPoint(mRenderer.bounds.min).x - transform.InverseTransformPoint(mRenderer.bounds.max).x;
	    height = transform.InverseTransformPoint(mRenderer.bounds.min).y - transform.InverseTransformPoint(mRenderer.bounds.max).y;
		
		// Left and Right shift by half the measured width in opposite directions, and Top and
		// Bottom by half the height; Center and Middle leave that axis at zero.
		Vector3 alignVector = Vector3.zero;
		
		if(horizontalAlignment == HorizontalAlignment.Left)
			alignVector.x = -width / 2f;
		else if(horizontalAlignment == HorizontalAlignment.Right)
			alignVector.x = width / 2f;
		

		
		if(verticalAlignment == VerticalAlignment.Top)
			alignVector.y = height / 2f;
		else if(verticalAlignment == VerticalAlignment.Bottom)
			alignVector.y = -height / 2f;
		
		// Offset and alignment shift are both given in the anchor's local axes, so the item
		// follows the anchor's orientation; the extra rotation is then applied on top of the
		// anchor's rotation as Euler angles in local space.
		mTransform.position = alignRelativeTo.position + alignRelativeTo.TransformDirection(offset) + alignRelativeTo.TransformDirection(alignVector);
		mTransform.rotation = alignRelativeTo.rotation;
		mTransform.Rotate(rotation);
		
		topLeft = mRenderer.bounds.center + mTransform.right * width / 2f + mTransform.up * height / 2f;
		topRight = mRenderer.bounds.center - mTransform.right * width / 2f + mTransform.up * height / 2f;
		bottomLeft = mRenderer.bounds.center + mTransform.right * width / 2f - mTransform.up * height / 2f;
		bottomRight = mRenderer.bounds.center - mTransform.right * width / 2f - mTransform.up * height / 2f;	

		// Only labels that carry a TextMesh take the shared font, size and font material from the
		// MenuManager.
		if(type == ElementType.Label)
		{
			TextMesh textMesh = GetComponent<TextMesh>();
			if(textMesh != null)
			{
				textMesh.font = menuManager.font;
				textMesh.fontSize = menuManager.fontSize3DMenu;
				renderer.material = menuManager.fontMaterial;
			}
		}
	}

	/// <summary>
	/// Unlike SubMenuManager.SetLiveRecursively, this honours setStateRecursively and leaves
	/// children alone when it is false.
	/// </summary>
	public void SetLive(bool live)
	{
		if(setStateRecursively)
		{
			MenuElement3D[] subElements = GetComponentsInChildren<MenuElement3D>();
			foreach(MenuElement3D i in subElements)
			{
				i.live = live;
			}
		}
		else
		{
			this.live = live;
		}
	}  

	/// <summary>
	/// Runs every frame; a state without a matching branch leaves the colour as it was.
	/// </summary>
	protected virtual void Update()
	{
		if(type == ElementType.Button)
		{
			if(state == MenuHelper.State.Normal)
			{
				mRenderer.material.color = menuManager.buttonColors.normal;
			}
			else if(state == MenuHelper.State.Hover)
			{
				
				mRenderer.material.color = menuManager.buttonColors.hover;
			}
			else if(state == MenuHelper.State.Disabled)
			{
				
				mRenderer.material.color = menuManager.buttonColors.disabled;
			}
		}
		else if(type == ElementType.Label)
		{
			if(state == MenuHelper.State.Normal)
			{
				mRenderer.material.color = menuManager.labelColors.normal;
			}
			else if(state == MenuHelper.State.Hover)
			{
				mRenderer.material.color = menuManager.labelColors.hover;
			}
			else if(state == MenuHelper.State.Disabled)
			{
				mRenderer.material.color = menuManager.labelColors.disabled;
			}
		}
		else if(type == ElementType.TextField)
		{
			if(state == MenuHelper.State.Normal)
			{
				mRenderer.material.color = menuManager.textFieldColors.normal;
			}
			else if(state == MenuHelper.State.Hover)
			{
				mRenderer.material.color = menuManager.textFieldColors.hover;
			}
			else if(state == MenuHelper.State.Disabled)
			{
				mRenderer.material.color = menuManager.textFieldColors.disabled;
			}
		}
	}

	void OnDrawGizmos()
	{
		if (debugDrawings)
		{
			//recalculate these, because it's in Editor
			width = transform.InverseTransformPoint(renderer.bounds.min).x - transform.InverseTransformPoint(renderer.bounds.max).x;
			height = transform.InverseTransformPoint(renderer.bounds.min).y - transform.InverseTransformPoint(renderer.bounds.max).y;
			topLeft = renderer.bounds.center + transform.right * width / 2f + transform.up * height / 2f;
			topRight = renderer.bounds.center - transform.right * width / 2f + transform.up * height / 2f;
			bottomLeft = renderer.bounds.center + transform.right * width / 2f - transform.up * height / 2f;
			bottomRight = renderer.bounds.center - transform.right * width / 2f - transform.up * height / 2f;	
			
			Gizmos.DrawLine(topLeft, bottomRight);
			Gizmos.DrawLine(topLeft, topRight);
			Gizmos.DrawLine(topLeft, bottomLeft);
			
			
			Gizmos.DrawLine(bottomRight, topRight);
			Gizmos.DrawLine(bottomRight, bottomLeft);
			
			
			Gizmos.DrawLine(bottomLeft, topRight);
			
			// Each corner gets six short rays along the object's local axes, a small marker
			// showing its orientation.
			float rayLength = 0.1f;
			
			
			Gizmos.DrawRay(topLeft, transform.right * rayLength);
			Gizmos.DrawRay(topLeft, transform.up * rayLength);
			Gizmos.DrawRay(topLeft, transform.forward * rayLength);
			Gizmos.DrawRay(topLeft, -transform.right * rayLength);
			Gizmos.DrawRay(topLeft, -transform.up * rayLength);
			Gizmos.DrawRay(topLeft, -transform.forward * rayLength);
			
			Gizmos.DrawRay(topRight, transform.right * rayLength);
			Gizmos.DrawRay(topRight, transform.up * rayLength);
			Gizmos.DrawRay(topRight, transform.forward * rayLength);
			Gizmos.DrawRay(topRight, -transform.right * rayLength);
			Gizmos.DrawRay(topRight, -transform.up * rayLength);
			Gizmos.DrawRay(topRight, -transform.forward * rayLength);
			
			Gizmos.DrawRay(bottomLeft, transform.right * rayLength);
			Gizmos.DrawRay(bottomLeft, transform.up * rayLength);
			Gizmos.DrawRay(bottomLeft, transform.forward * rayLength);
			Gizmos.DrawRay(bottomLeft, -transform.right * rayLength);
			Gizmos.DrawRay(bottomLeft, -transform.up * rayLength);
			Gizmos.DrawRay(bottomLeft, -transform.forward * rayLength);
			
			Gizmos.DrawRay(bottomRight, transform.right * rayLength);
			Gizmos.DrawRay(bottomRight, transform.up * rayLength);
			Gizmos.DrawRay(bottomRight, transform.forward * rayLength);
			Gizmos.DrawRay(bottomRight, -transform.right * rayLength);
			Gizmos.DrawRay(bottomRight, -transform.up * rayLength);
			Gizmos.DrawRay(bottomRight, -transform.forward * rayLength);
		}
	}
	
	/// <summary>
	/// Enter and Over both set Hover, so hover is reapplied every frame the pointer stays on a live
	/// item, even if something else reset the state.
	/// </summary>
	protected virtual void OnMouseEnter()
	{
		if(live)
		{
			if(setStateRecursively)
			{
				MenuElement3D[] subElements = GetComponentsInChildren<MenuElement3D>();
				foreach(MenuElement3D i in subElements)
				{
					i.state = MenuHelper.State.Hover;
				}
			}
			else
			{
				state = MenuHelper.State.Hover;
			}
		}
	}
	
	protected virtual void OnMouseOver()
	{
		if(live)
		{
			if(setStateRecursively)
			{
				MenuElement3D[] subElements = GetComponentsInChildren<MenuElement3D>();
				foreach(MenuElement3D i in subElements)
				{
					i.state = MenuHelper.State.Hover;
				}
			}
			else
			{
				state = MenuHelper.State.Hover;
			}
		}
	}
	
	/// <summary>
	/// Exit returns to Normal rather than to a saved state, so an element that was Disabled yet
	/// live ends up Normal after a hover.
	/// </summary>
	protected virtual void OnMouseExit()
	{
		if(live)
		{
			if(setStateRecursively)
			{
				MenuElement3D[] subElements = GetComponentsInChildren<MenuElement3D>();
				foreach(MenuElement3D i in subElements)
				{
					i.state = MenuHelper.State.Normal;
				}
			}
			else
			{
				state = MenuHelper.State.Normal;
			}
		}
	}
}
