/*
 * Draws see-through debug shapes (spheres, cylinders, capsules) that are looked up by string id
 * and reused on later calls. The static helpers ask DebugShapeManager for the shape with an id,
 * then call the matching instance method to set its size, position and rotation. Capsules are an
 * empty root with one cylinder and two sphere children, laid out along the root's local Y axis.
 */
using UnityEngine;

public class DebugShape : MonoBehaviour
{
	private const float CYLINDER_RADIUS = 0.5f;
	private const float CYLINDER_HEIGHT = 2f;
	private const float SPHERE_RADIUS = 0.5f; 

	public PrimitiveType shapeType;

	private DebugShape capsuleCylinder;
	private DebugShape capsuleSphere1;
	private DebugShape capsuleSphere2;

	/// <summary>
	/// Switches every child renderer's material to alpha blending with depth writes off, then
	/// disables all child colliders so the shapes do not take part in physics.
	/// </summary>
	private void Start()
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer> ();
		foreach (Renderer renderer in renderers) {
			Material mat = renderer.material;

			mat.SetFloat( "_Mode", 3 );
			mat.SetInt( "_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha );
			mat.SetInt( "_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha );
			mat.SetInt( "_ZWrite", 0 );
			mat.DisableKeyword( "_ALPHATEST_ON" );
			mat.EnableKeyword( "_ALPHABLEND_ON" );
			mat.DisableKeyword( "_ALPHAPREMULTIPLY_ON" );
			mat.renderQueue = 3000;
		}

		Collider[] colliders = GetComponentsInChildren<Collider>();
		foreach (Collider col in colliders) {
			col.enabled = false;
		}
	}

	/// <summary>
	/// Takes the colour of the first child renderer, swaps in the new alpha, and applies that
	/// colour to all renderers.
	/// </summary>
	public DebugShape Alpha(float alpha)
	{
		Color col = GetComponentInChildren<Renderer >().material.color;
		col.a = alpha;
		return Color( col );
	}
	
	public DebugShape Color(Color color)
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer> ();
		foreach (Renderer renderer in renderers) {
			renderer.material.color = color;
		}
		return this;
	}

	/// <summary>
	/// The primitive sphere has radius 0.5, so radius 2 gives a uniform scale of 4.
	/// </summary>
	public DebugShape Sphere(float radius, Vector3 pos)
	{
		transform.localScale = Vector3.one * (radius / SPHERE_RADIUS);
		transform.localPosition = pos;
		return this;
	}

	/// <summary>
	/// The primitive cylinder has radius 0.5 and height 2, so radius 1 and height 3 give a scale of
	/// (2, 1.5, 2).
	/// </summary>
	public DebugShape Cylinder(float radius, float height, Vector3 pos)
	{
		Vector3 scale = Vector3.one;
		scale.x = scale.z = radius / CYLINDER_RADIUS;
		scale.y = height / CYLINDER_HEIGHT;
		transform.localScale = scale;
		transform.localPosition = pos;
		return this;
	}

	/// <summary>
	/// Centres the cylinder at the midpoint of p1 and p2 and turns its local up axis along p2 - p1,
	/// so its length equals their distance.
	/// </summary>
	public DebugShape Cylinder(float radius, Vector3 p1, Vector3 p2)
	{
		float dist = Vector3.Distance(p1, p2);
		Vector3 center = (p1 + p2) / 2f;
		Cylinder(radius, dist, center);

		transform.localRotation = Quaternion.FromToRotation(Vector3.up, p2 - p1);
		return this;
	}


	/// <summary>
	/// Needs the child shapes that CreateCapsule sets; on any other shape these fields are null.
	/// The children are sized in the capsule's own space, with spheres at ±dist/2 on Y, and then
	/// the root is moved and rotated.
	/// </summary>
	public DebugShape Capsule( float radius, Vector3 sphere1Origin, Vector3 sphere2Origin )
	{
		float dist = Vector3.Distance(sphere1Origin, sphere2Origin);
		capsuleCylinder.Cylinder( radius, dist, Vector3.zero );
		capsuleSphere1.Sphere( radius, Vector3.up * dist / 2 );
		capsuleSphere2.Sphere( radius, Vector3.up * -dist / 2 );

		Vector3 center = (sphere1Origin + sphere2Origin)/2;
		transform.localPosition = center;
		transform.localRotation = Quaternion.FromToRotation(Vector3.up, sphere2Origin - sphere1Origin);

		return this;
	}

	/// <summary>
	/// Moves each centre inward by the radius so the rounded ends reach the given points: end1
	/// (0,0,0), end2 (0,4,0), radius 1 gives centres (0,1,0) and (0,3,0).
	/// </summary>
	public DebugShape CapsuleEndPoints( float radius, Vector3 end1, Vector3 end2 )
	{
		Vector3 dir = (end2 - end1);
		dir.Normalize();
		Vector3 c1 = end1 + radius * dir;
		Vector3 c2 = end2 - radius * dir;
		return Capsule( radius, c1, c2 );
	}


	public static DebugShape Create(PrimitiveType shapeType )
	{
		if( shapeType == PrimitiveType.Capsule )
			return CreateCapsule();

		GameObject go =  GameObject.CreatePrimitive(shapeType);
		DebugShape shapeClone = go.AddComponent<DebugShape> ();
		shapeClone.shapeType = shapeType;

		return shapeClone;
	}

	/// <summary>
	/// The root has no renderer of its own. Its Start still reaches the three children through
	/// GetComponentsInChildren.
	/// </summary>
	private static DebugShape CreateCapsule()
	{
		GameObject go = new GameObject();
		DebugShape ds = go.AddComponent<DebugShape> ();
		ds.shapeType = PrimitiveType.Capsule;
		ds.capsuleCylinder = DebugShape.Create (PrimitiveType.Cylinder);
		ds.capsuleCylinder.transform.SetParent (go.transform);

		Vector3 pos = new Vector3 (0, 1, 0);
		ds.capsuleSphere1 = DebugShape.Create (PrimitiveType.Sphere);
		ds.capsuleSphere1.transform.SetParent (go.transform);
		ds.capsuleSphere1.Sphere (0.5f, pos);

		pos = new Vector3 (0, -1, 0);
		ds.capsuleSphere2 = DebugShape.Create( PrimitiveType.Sphere );
		ds.capsuleSphere2.transform.SetParent (go.transform);
		ds.capsuleSphere2.Sphere(0.5f, pos );

		return ds;
	}


	/// <summary>
	/// The type passed to GetOrCreate is used only when the id is new. An existing shape with that
	/// id is returned as it is.
	/// </summary>
	public static DebugShape Sphere( string id, float radius, Vector3 pos)
	{
		return DebugShapeManager.Instance.GetOrCreate(id, PrimitiveType.Sphere).Sphere(radius, pos);
	}

	public static DebugShape Cylinder (string id, float radius, float height, Vector3 pos)
	{
		return DebugShapeManager.Instance.GetOrCreate(id, PrimitiveType.Cylinder).Cylinder(radius, height, pos);
	}

	public static DebugShape Cylinder( string id, float radius, Vector3 p1, Vector3 p2)
	{
		return DebugShapeManager.Instance.GetOrCreate(id, PrimitiveType.Cylinder).Cylinder(radius, p1, p2);
	}

	public static DebugShape Capsule( string id, float radius, Vector3 sphere1Origin, Vector3 sphere2Origin )
	{
		return DebugShapeManager.Instance.GetOrCreate(id, PrimitiveType.Capsule).Capsule(radius, sphere1Origin, sphere2Origin);
	}
	
	public static DebugShape CapsuleEndPoints(string id, float radius, Vector3 end1, Vector3 end2 )
	{
		return DebugShapeManager.Instance.GetOrCreate(id, PrimitiveType.Capsule).CapsuleEndPoints(radius, end1, end2);
	}

}
