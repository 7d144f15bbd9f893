// Stand-in for the Unity engine: audio, camera, collider, mesh, text mesh and the assets they hold.
// Nothing is drawn or heard; each keeps the state that the scripts set.
namespace UnityEngine
{
	public class Material : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Camera : Behaviour
	{
	}

	public class Collider : Component
	{
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class MeshRenderer : Component
	{
		Material[] slots = new Material[0];

		/// <summary>
		/// A copy: changing it changes nothing until it is assigned to materials.
		/// </summary>
		public Material[] sharedMaterials {
			get { return (Material[])slots.Clone(); }
		}

		public Material[] materials {
			set { slots = (Material[])value.Clone(); }
		}
	}

	/// <summary>
	/// There are no clips: a sound played lasts one second of frames (60), and starts over while
	/// loop is on.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public const int clipFrames = 60;
		public bool mute;
		public bool loop;
		public float pitch = 1;
		public float volume = 1;
		int framesLeft;

		public bool isPlaying {
			get { return framesLeft > 0; }
		}

		public void Play ()
		{
			framesLeft = clipFrames;
		}

		void Update ()
		{
			if (isPlaying && --framesLeft == 0 && loop) {
				framesLeft = clipFrames;
			}
		}
	}
}
