using UnityEngine;

/// <summary>
/// Colour effect for a creature material: it pushes a colour into the shader's _NewColor property.
/// </summary>
public class BestiaBlink : MonoBehaviour {

    public float speed;
    public float amplitude;
    public bool blinking;
    public float albpower;
    private Color currentColor;
    private Material myMat;

    // Use this for initialization
	void Start () {
        myMat = renderer.material;
    }

    public void SetNewColor(Color _color)
    {
        // The shader is only updated when the colour changes.
        if (_color != currentColor) {
            currentColor = _color;
            myMat.SetColor("_NewColor", currentColor);

        }

    }

    public void SetSpeed(float _speed)
    {
        speed = _speed;
    }

    public void SetAmplitude(float _amplitude)
    {
        amplitude = _amplitude;
    }
	
	// Update is called once per frame
	void Update () {
	}
}
