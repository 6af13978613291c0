/*
 * Mirrors a UI Graphic's vertices about the centre of its RectTransform, horizontally, vertically
 * or both. Setting either property marks the Graphic's vertices dirty, so the Graphic rebuilds its
 * mesh and passes it through ModifyMesh again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 图片翻转,UI坐标系,非镜像UV坐标系
/// </summary>
[RequireComponent (typeof(RectTransform), typeof(Graphic))]
[DisallowMultipleComponent]
[AddComponentMenu ("UI/Effects/Extensions/Flippable")]
public class UIFlippable : MonoBehaviour, IMeshModifier {

	[SerializeField]
	private bool
		_horizontal = false;

	[SerializeField]
	private bool
		_veritical = false;

	#region Properties
	public bool horizontal { 

		get { 

			return _horizontal; 

		}
		set {

			_horizontal = value;

			OnValidate( );
		}
	}

	public bool vertical { 

		get { 

			return _veritical; 

		}
		set {

			_veritical = value;

			OnValidate( );

		}
	}
	#endregion Properties

	#region Unity Methods
	/// <summary>
	/// The properties' setters also call this, so a change at runtime redraws and not just a change
	/// in the editor.
	/// </summary>
	protected void OnValidate() {

		GetComponent< Graphic >( ).SetVerticesDirty( );
	}
	#endregion Unity Methods

	#region IMeshModifier Methods

	public void ModifyMesh( VertexHelper verts ) {

		RectTransform rectTransform = transform as RectTransform;
	
		// Each flipped coordinate becomes 2 × centre − value: with a centre of 0, x = 30 becomes
		// −30, and with a centre of 10 it becomes −10. UVs and colours are left as they are.
		for( int i = 0; i < verts.currentVertCount; ++i )
			{

			UIVertex vert = new UIVertex();

			verts.PopulateUIVertex( ref vert, i );
			//	强行拉伸坐标系（非镜像UV坐标系）
			vert.position = new Vector3( 

				horizontal ? 
					vert.position.x + ( rectTransform.rect.center.x - vert.position.x ) * 2f:
					vert.position.x ,

				vertical ? 
					vert.position.y + ( rectTransform.rect.center.y - vert.position.y ) * 2f: 
					vert.position.y,
				vert.position.z
				);

				verts.SetUIVertex( vert, i );
			}
	}

	/// <summary>
	/// Only the VertexHelper overload changes the mesh. This one does nothing.
	/// </summary>
	public void ModifyMesh( Mesh mesh ) {}

	#endregion IMeshModifier Methods
}
