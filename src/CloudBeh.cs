using UnityEngine;

/** @brief Clase que controla el movimiento y visibilidad de las nubes del fondo */
public class CloudBeh : MonoBehaviour
{		
	#region - GLOBAL -

	/// <summary>
	/// Captures the scene-placed position before anything moves the cloud; Init returns here and
	/// InitWithPosition keeps only its z.
	/// </summary>
	void Awake()
	{
		start = false;
		basePosition = this.transform.position;
		sprite = GetComponent<SpriteRenderer>();
	}

	public void Init()
	{
		start = true;
		sprite.enabled = true;
		this.transform.position = basePosition;
	}

	public void InitWithPosition(Vector3 pos)
	{
		start = true;
		sprite.enabled = true;
		// Keeps the scene depth so random placement never changes draw order against other layers.
		pos.z = basePosition.z;
		this.transform.position = pos;		
		Speed = Random.Range(0.75f,1.25f);
	}

	public void Stop()
	{
		start = false;
		// Stop can run before Awake on an inactive object, so the renderer is looked up here if
		// needed.
		if(sprite == null)
			sprite = GetComponent<SpriteRenderer>();
		sprite.enabled = false;
	}
	#endregion

	#region - FREE -

    /** recurso que indica cuando la nube se ve en pantalla */
	private SpriteRenderer 	sprite;
    /** posición por defecto */
	private Vector3 		basePosition;
    /** bandera que indica que el módulo esta activo */
    private bool start;
	public float Speed = 2.5f;

	#endregion



	#region - UPDATE -
	/** Controla el movimiento de la nube*/
	void Update()
	{
		if(!start)
		{
			return;
		}

		Vector3 pos = this.transform.position;
		pos.x -= (Time.deltaTime * Speed);

		// Wraps only once the sprite has left every camera and is left of x = 0; at x = -12 it
		// jumps by 24 to x = 12.
		if(!sprite.isVisible && pos.x < 0)
		{
			pos = this.transform.position;
			// Mirrors around x = 0 using the position before this frame's step, so the wrap frame
			// does not also move.
			pos.x += (2 * Mathf.Abs(this.transform.position.x));
		}

		this.transform.position = pos;
	}
	#endregion
}
