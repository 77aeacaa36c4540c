/*
 * Scales a UI layout component once at Start by the ratio of the current screen size to 1280×800.
 * The GameObject's tag picks which one: LE for a LayoutElement, HLG, VLG or GLG for horizontal,
 * vertical or grid layout groups; any other tag leaves the layout unchanged. Widths and horizontal
 * padding follow the width ratio, heights and vertical padding the height ratio.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResizeUI : MonoBehaviour 
{
	/// <summary>
	/// Reference resolution; at 1920×1200 both ratios are 1.5, and at 640×400 both are 0.5.
	/// </summary>
	Vector2 default_res = new Vector2(1280f, 800f);

	void Start()
	{
		if (this.gameObject.tag == "LE")
		{
			Resize_Layout_Element();
		}

		if (this.gameObject.tag == "HLG")
		{
			Resize_Horizontal_Layout_Group();
		}

		if (this.gameObject.tag == "VLG")
		{
			Resize_Vertical_Layout_Group();
		}

		if (this.gameObject.tag == "GLG")
		{
			Resize_GridLayout_Group();
		}
	}
	
	void Resize_Layout_Element()
	{
		LayoutElement layoutElement_compo = GetComponent<LayoutElement>();

		// Each call multiplies the current value, so a second call would compound the scale.
		layoutElement_compo.preferredWidth 
			= layoutElement_compo.preferredWidth * (Screen.width / default_res.x);

		layoutElement_compo.preferredHeight 
			= layoutElement_compo.preferredHeight * (Screen.height / default_res.y);
	}
	
	void Resize_Horizontal_Layout_Group()
	{
		HorizontalLayoutGroup horizontalLayoutGroup_compo = GetComponent<HorizontalLayoutGroup>();

		// Horizontal spacing follows the width ratio only.
		horizontalLayoutGroup_compo.spacing 
			= horizontalLayoutGroup_compo.spacing * (Screen.width / default_res.x);

		// Padding sides are ints, so the cast truncates: left padding 5 at a 1.5 ratio gives 7.5,
		// stored as 7.
		horizontalLayoutGroup_compo.padding.left 
			= (int)(horizontalLayoutGroup_compo.padding.left * (Screen.width / default_res.x));
		
		horizontalLayoutGroup_compo.padding.right 
			= (int)(horizontalLayoutGroup_compo.padding.right * (Screen.width / default_res.x));
		
		horizontalLayoutGroup_compo.padding.top 
			= (int)(horizontalLayoutGroup_compo.padding.top * (Screen.height / default_res.y));
		
		horizontalLayoutGroup_compo.padding.bottom 
			= (int)(horizontalLayoutGroup_compo.padding.bottom * (Screen.height / default_res.y));
	}
	
	void Resize_Vertical_Layout_Group()
	{
		VerticalLayoutGroup verticalLayoutGroup_compo = GetComponent<VerticalLayoutGroup>();

		// Spacing in a vertical group follows the height ratio only.
		verticalLayoutGroup_compo.spacing
			= verticalLayoutGroup_compo.spacing * (Screen.height / default_res.y);

		verticalLayoutGroup_compo.padding.left 
			= (int)(verticalLayoutGroup_compo.padding.left * (Screen.width / default_res.x));
		
		verticalLayoutGroup_compo.padding.right 
			= (int)(verticalLayoutGroup_compo.padding.right * (Screen.width / default_res.x));
		
		verticalLayoutGroup_compo.padding.top 
			= (int)(verticalLayoutGroup_compo.padding.top * (Screen.height / default_res.y));
		
		verticalLayoutGroup_compo.padding.bottom 
			= (int)(verticalLayoutGroup_compo.padding.bottom * (Screen.height / default_res.y));
	}

	void Resize_GridLayout_Group()
	{
		GridLayoutGroup gridLayoutGroup_compo = GetComponent<GridLayoutGroup>();

		// Cell size and spacing scale per axis, so a 100×100 cell becomes 150×90 on a 1920×720
		// screen.
		gridLayoutGroup_compo.cellSize 
			= new Vector2(gridLayoutGroup_compo.cellSize.x * (Screen.width / default_res.x)
			              , gridLayoutGroup_compo.cellSize.y * (Screen.height / default_res.y));
	    
		gridLayoutGroup_compo.spacing 
			= new Vector2(gridLayoutGroup_compo.spacing.x * (Screen.width / default_res.x)
			              , gridLayoutGroup_compo.spacing.y * (Screen.height / default_res.y));
		

		// Each padding side is truncated after scaling, as in the other groups.
		gridLayoutGroup_compo.padding.left 
			= (int)(gridLayoutGroup_compo.padding.left * (Screen.width / default_res.x));
		
		gridLayoutGroup_compo.padding.right 
			= (int)(gridLayoutGroup_compo.padding.right * (Screen.width / default_res.x));
		
		gridLayoutGroup_compo.padding.top 
			= (int)(gridLayoutGroup_compo.padding.top * (Screen.height / default_res.y));
		
		gridLayoutGroup_compo.padding.bottom 
			= (int)(gridLayoutGroup_compo.padding.bottom * (Screen.height / default_res.y));
	}
}
