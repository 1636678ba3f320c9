// Stand-in for the Unity engine: physics holders (Rigidbody, colliders, PhysicMaterial, Collision).
// They keep what is set on them; nothing is simulated. Tests call OnTriggerEnter/OnCollisionEnter.
namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		[SerializeField] Vector3 m_Velocity;
		[SerializeField] Vector3 m_AngularVelocity;
		[SerializeField] bool m_UseGravity = true;
		[SerializeField] float m_Mass = 1f;

		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
		public Vector3 angularVelocity { get { return m_AngularVelocity; } set { m_AngularVelocity = value; } }
		public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
		public float mass { get { return m_Mass; } set { m_Mass = value; } }

		public void MovePosition(Vector3 position) { transform.position = position; }
		// A force applied for one physics step changes the velocity by force * step / mass.
		public void AddForce(Vector3 force) { m_Velocity += force * (Time.fixedDeltaTime / m_Mass); }
		public void WakeUp() { }
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] PhysicMaterial m_Material;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		// As in Unity, the collider hands out its own material, made on first use.
		public PhysicMaterial material { get { return m_Material ?? (m_Material = new PhysicMaterial()); } }
	}

	public sealed class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }
	}

	public sealed class MeshCollider : Collider { }

	public enum PhysicMaterialCombine { Average, Minimum, Maximum }

	public sealed class PhysicMaterial : Object
	{
		public float dynamicFriction { get; set; } = 0.6f;
		public float staticFriction { get; set; } = 0.6f;
		public float dynamicFriction2 { get; set; }
		public float staticFriction2 { get; set; }
		public PhysicMaterialCombine frictionCombine { get; set; }
	}

	// Made by tests to call a game's OnCollisionEnter.
	public class Collision
	{
		public Collision(Collider collider, Vector3 relativeVelocity)
		{
			this.collider = collider;
			this.relativeVelocity = relativeVelocity;
		}
		public Collider collider { get; private set; }
		public Vector3 relativeVelocity { get; private set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}
}
