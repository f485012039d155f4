using UnityEngine;

/// <summary>
/// Stars manager. Responsável pela largura da imagem Full que está sobreposta.
/// </summary>
public class StarsManager : MonoBehaviour
{
	public static StarsManager instance;
	#region Variables
	public GameObject particle; //Partículas/Estrelas que surgem ao completar uma fase

	// Private Variables
	private AudioSource audioSource;
	private float maxWidth; //Largura máxima da imagem 
	private RectTransform mask;
	private GameObject[] trophies = new GameObject[4];
	private int nextTarget = 1; //Próxima estrela a surgir
	#endregion


	#region Methods

	/// <summary>
	/// Método inicial
	/// </summary>
	void Awake ()
	{
		instance = this;
		audioSource = GetComponent <AudioSource>();
		mask = (RectTransform)transform.Find ("Full"); //Procura a imagem dentro de transform
		maxWidth = mask.sizeDelta.x; //Grava o tamanho máximo
		GameObject group = GameObject.Find("Trophies");
		// Needs an object named Trophies with at least four children, in star order.
		for (int i = 0; i < 4; i++) trophies[i] = group.transform.GetChild(i).gameObject;
		// Starts with the mask at zero width.
		Value = 0;
	}

	/// <summary>
	/// 0..4 maps to mask width, e.g. maxWidth 400 and Value 2.5 give 250; values above 4 are
	/// clamped, negatives are not.
	/// </summary>
	public float Value
	{
		get
		{
			return mask.sizeDelta.x / maxWidth * 4;
		}
		set
		{
			if (value > 4) value = 4;
			Vector2 sizeDelta = mask.sizeDelta;
			sizeDelta.x = maxWidth * value / 4;
			mask.sizeDelta = sizeDelta;
			
			while (value >= nextTarget) // Um passo pode passar mais de uma estrela
			{
				// nextTarget only rises, so each trophy, particle and sound fires once even if
				// Value drops and rises again.
				trophies[nextTarget-1].SetActive(true);
				Instantiate(particle);
				audioSource.Play();
                nextTarget++;
			}
			
            // Remains true after the fourth star, so each later set also schedules Gameover in 2
            // s.
            if (nextTarget > 4) Invoke("Gameover", 2f);
		}
	}

	private void Gameover ()
    {
        GameoverPanel.instance.Show();
	}
	#endregion
}
