/*
 * Stores a character's shading settings as inspector-editable fields: feature toggles, a flow UV
 * space choice, and dissolve and stone sliders, beside private shader, material and state fields.
 * ExecuteInEditMode makes its Unity callbacks run outside play mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CharacterSelfShading : MonoBehaviour
{
	[SerializeField]
	public bool SelfEmissive;
	[SerializeField]
	public bool SelfEmissiveFlow;
	[SerializeField]
	public bool EnvReflective;
	[SerializeField]
	public bool RimLight;
	[SerializeField]
	public bool LightProbeSHLight;
	[SerializeField]
	public bool Overlay;
	[SerializeField]
	public bool AlphaTest;
	[SerializeField]
	public bool Dissolve;
	[SerializeField]
	public bool Stone;

	public enum eFLOWUVSPACE{
		UVSPACE,
		OBJSPACE,
		SCREENSPACE
	}

	[SerializeField]
	public eFLOWUVSPACE FlowUVSpace;

	private bool _selfEmissive;
	private bool _selfEmissiveFlow;
	private bool _envReflective;
	private bool _rimLight;
	private bool _lightProbeSHLight;
	private bool _overlay;
	private bool _alphaTest;

	/// <summary>
	/// Range only limits the inspector slider; values assigned from code are not clamped.
	/// </summary>
	[UnityEngine.Range (0, 10)] public float DissolveScale;

	private bool _dissolve;

	/// <summary>
	/// Contrast starts at 1, while gray and brightness start at 0.
	/// </summary>
	[UnityEngine.Range (0, 3)] public float StoneContrast = 1;
	[UnityEngine.Range (0, 1)] public float StoneGray;
	[UnityEngine.Range (-1, 1)] public float StoneBright;

	private bool _stone;

	private Shader _normalShader;
	private Shader _dissolveShader;
	private Shader _stoneShader;
	private Material _realSharedMaterial;
	private bool _isRunning;
	private eFLOWUVSPACE _flowUVSpace;
}
