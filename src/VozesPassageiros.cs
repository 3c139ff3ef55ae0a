/*
 * Supplies passenger voice clips for eight situations, each with male and female clip arrays, and
 * throttles each situation with its own static flag. Getting a clip sets that flag and uses Invoke
 * to schedule a reset method, which clears the flag after a random delay between half and twice
 * the situation's wait time. PegaVozAnterior honours the flag and returns null while it is set.
 * The single-situation getters only set it, so callers must test the public flag before calling
 * them. Awake must run before any getter, because it loads wait times from CyveviaPrefs and fills
 * the clip counts used for random picks.
 */
using System;
using UnityEngine;

public class VozesPassageiros : MonoBehaviour
{
	private Cyvevia.CYVEVIAControlesBus busaoJogador;
	/// <summary>
	/// Fallback wait times in seconds, used by Awake when CyveviaPrefs holds no stored value. They
	/// replace the Inspector values below, so greetings wait 20 rather than 60 unless a preference
	/// says otherwise; the PodeAbrir group has no fallback here.
	/// </summary>
	private float defSaudacoes = 20f;
	private float defDespedidas = 300f;
	private float defPassouDoPonto = 5f;
	private float defVelocidadeAlta = 25f;
	private float defVelocidadeBaixa = 25f;
	private float defReclamacoes = 20f;
	private float defFreadas = 10f;
	/// <summary>
	/// Each group below is a clip set, a base wait time and a static cooldown flag, and the same
	/// three-field pattern repeats for the seven groups that follow.
	/// </summary>
	[Header("Saudacoes")]
	public VozesPassageiros.VozesGravadas vozesSaudacoes;
	public float tempoDeEsperaVozesSaudacoes = 60f;
	/// <summary>
	/// Static, so one cooldown is shared by every VozesPassageiros instance and can be read without
	/// a reference; true means a greeting clip was handed out and its reset has not yet run.
	/// </summary>
	public static bool acabouDeTocarVozesSaudacoes = false;
	[Header("Despedidas")]
	public VozesPassageiros.VozesGravadas vozesDespedidas;
	public float tempoDeEsperaVozesDespedidas = 300f;
	public static bool acabouDeTocarVozesDespedidas = false;
	[Header("Passou do Ponto")]
	public VozesPassageiros.VozesGravadas vozesPassouDoPonto;
	public float tempoDeEsperaVozesPassouDoPonto = 30f;
	public static bool acabouDeTocarVozesPassouDoPonto = false;
	[Header("Velocidade alta")]
	public VozesPassageiros.VozesGravadas vozesVelocidadeAlta;
	public float tempoDeEsperaVozesVelocidadeAlta = 60f;
	public static bool acabouDeTocarVozesVelocidadeAlta = false;
	[Header("Velocidade baixa")]
	public VozesPassageiros.VozesGravadas vozesVelocidadeBaixa;
	public float tempoDeEsperaVozesVelocidadeBaixa = 60f;
	public static bool acabouDeTocarVozesVelocidadeBaixa = false;
	[Header("Reclamacoes")]
	public VozesPassageiros.VozesGravadas vozesReclamacoes;
	public float tempoDeEsperaVozesReclamacoes = 30f;
	public static bool acabouDeTocarVozesReclamacoes = false;
	[Header("Freadas")]
	public VozesPassageiros.VozesGravadas vozesFreadas;
	public float tempoDeEsperaVozesFreadas = 30f;
	public static bool acabouDeTocarVozesFreadas = false;
	[Header("Pode abrir fora do ponto")]
	public VozesPassageiros.VozesGravadas vozesPodeAbrir;
	/// <summary>
	/// This is the only wait time that Awake does not load from CyveviaPrefs, so the Inspector
	/// value, 600 unless changed, stays in effect.
	/// </summary>
	public float tempoDeEsperaVozesPodeAbrir = 600f;
	public static bool acabouDeTocarVozesPodeAbrir = false;

	private void Awake()
	{
		// Stored preferences override the Inspector wait times for seven groups; a missing key
		// yields the matching def* fallback.
		this.tempoDeEsperaVozesSaudacoes = CyveviaPrefs.GetFloat("tmpVozesSaudacoes", this.defSaudacoes);
		this.tempoDeEsperaVozesDespedidas = CyveviaPrefs.GetFloat("tmpVozesDespedidas", this.defDespedidas);
		this.tempoDeEsperaVozesPassouDoPonto = CyveviaPrefs.GetFloat("tmpVozesPassouDoPonto", this.defPassouDoPonto);
		this.tempoDeEsperaVozesVelocidadeAlta = CyveviaPrefs.GetFloat("tmpVozesVelocidadeAlta", this.defVelocidadeAlta);
		this.tempoDeEsperaVozesVelocidadeBaixa = CyveviaPrefs.GetFloat("tmpVozesVelocidadeBaixa", this.defVelocidadeBaixa);
		this.tempoDeEsperaVozesReclamacoes = CyveviaPrefs.GetFloat("tmpVozesReclamacoes", this.defReclamacoes);
		this.tempoDeEsperaVozesFreadas = CyveviaPrefs.GetFloat("tmpVozesFreadas", this.defFreadas);
		// These counts are the exclusive upper bound of Random.Range(int, int) in the getters, so
		// 3 clips give indexes 0 to 2. Every homem and mulher array must be non-null here, and
		// each array a getter may use needs at least one clip, because a count of 0 makes Range
		// return 0 and index 0 does not exist.
		this.vozesSaudacoes.qtdeVozesHomem = this.vozesSaudacoes.homem.Length;
		this.vozesSaudacoes.qtdeVozesMulher = this.vozesSaudacoes.mulher.Length;
		this.vozesDespedidas.qtdeVozesHomem = this.vozesDespedidas.homem.Length;
		this.vozesDespedidas.qtdeVozesMulher = this.vozesDespedidas.mulher.Length;
		this.vozesPassouDoPonto.qtdeVozesHomem = this.vozesPassouDoPonto.homem.Length;
		this.vozesPassouDoPonto.qtdeVozesMulher = this.vozesPassouDoPonto.mulher.Length;
		this.vozesVelocidadeAlta.qtdeVozesHomem = this.vozesVelocidadeAlta.homem.Length;
		this.vozesVelocidadeAlta.qtdeVozesMulher = this.vozesVelocidadeAlta.mulher.Length;
		this.vozesVelocidadeBaixa.qtdeVozesHomem = this.vozesVelocidadeBaixa.homem.Length;
		this.vozesVelocidadeBaixa.qtdeVozesMulher = this.vozesVelocidadeBaixa.mulher.Length;
		this.vozesReclamacoes.qtdeVozesHomem = this.vozesReclamacoes.homem.Length;
		this.vozesReclamacoes.qtdeVozesMulher = this.vozesReclamacoes.mulher.Length;
		this.vozesFreadas.qtdeVozesHomem = this.vozesFreadas.homem.Length;
		this.vozesFreadas.qtdeVozesMulher = this.vozesFreadas.mulher.Length;
		this.vozesPodeAbrir.qtdeVozesHomem = this.vozesPodeAbrir.homem.Length;
		this.vozesPodeAbrir.qtdeVozesMulher = this.vozesPodeAbrir.mulher.Length;
		// The flags are static and keep their value across instances, so clearing them here makes
		// every group available when this component starts.
		VozesPassageiros.acabouDeTocarVozesDespedidas = false;
		VozesPassageiros.acabouDeTocarVozesFreadas = false;
		VozesPassageiros.acabouDeTocarVozesPassouDoPonto = false;
		VozesPassageiros.acabouDeTocarVozesPodeAbrir = false;
		VozesPassageiros.acabouDeTocarVozesReclamacoes = false;
		VozesPassageiros.acabouDeTocarVozesSaudacoes = false;
		VozesPassageiros.acabouDeTocarVozesVelocidadeAlta = false;
		VozesPassageiros.acabouDeTocarVozesVelocidadeBaixa = false;
	}

	/// <summary>
	/// Greeting-only shortcut that ignores both tipo and sexo. It returns null while the greeting
	/// cooldown is set; otherwise it starts that cooldown and returns the first male greeting clip.
	/// </summary>
	public AudioClip PegaVoz0(VozesPassageiros.TipoDeFala tipo, VozesPassageiros.Sexo sexo)
	{
		if (VozesPassageiros.acabouDeTocarVozesSaudacoes)
		{
			return null;
		}
		VozesPassageiros.acabouDeTocarVozesSaudacoes = true;
		// With the 20 s fallback the flag clears after a random 10 to 40 s, because the float
		// overload of Range includes both ends.
		Invoke("ResetVozesSaudacoes", UnityEngine.Random.Range(this.tempoDeEsperaVozesSaudacoes * 0.5f, this.tempoDeEsperaVozesSaudacoes * 2f));
		return this.vozesSaudacoes.homem[0];
	}

	/// <summary>
	/// Starts the greeting cooldown and returns a random greeting clip for sexo without checking
	/// the flag first. Each call schedules another reset, so repeated calls leave several pending,
	/// and the first one to fire clears the flag. A sexo other than Homem or Mulher, such as
	/// default(Sexo) = 0, still starts the cooldown but returns null.
	/// </summary>
	public AudioClip PegaVozSaudacao(VozesPassageiros.Sexo sexo)
	{
		VozesPassageiros.acabouDeTocarVozesSaudacoes = true;
		Invoke("ResetVozesSaudacoes", UnityEngine.Random.Range(this.tempoDeEsperaVozesSaudacoes * 0.5f, this.tempoDeEsperaVozesSaudacoes * 2f));
		switch (sexo)
		{
		case VozesPassageiros.Sexo.Homem:
			// With qtdeVozesHomem = 4 the index is 0 to 3, since the integer Range excludes its
			// upper bound.
			return this.vozesSaudacoes.homem[UnityEngine.Random.Range(0, this.vozesSaudacoes.qtdeVozesHomem)];
		case VozesPassageiros.Sexo.Mulher:
			return this.vozesSaudacoes.mulher[UnityEngine.Random.Range(0, this.vozesSaudacoes.qtdeVozesMulher)];
		default:
			return null;
		}
	}

	/// <summary>
	/// Same pattern as PegaVozSaudacao for the Despedidas group; the 300 s fallback gives a
	/// cooldown of 150 to 600 s.
	/// </summary>
	public AudioClip PegaVozDespedida(VozesPassageiros.Sexo sexo)
	{
		VozesPassageiros.acabouDeTocarVozesDespedidas = true;
		Invoke("ResetVozesDespedidas", UnityEngine.Random.Range(this.tempoDeEsperaVozesDespedidas * 0.5f, this.tempoDeEsperaVozesDespedidas * 2f));
		switch (sexo)
		{
		case VozesPassageiros.Sexo.Homem:
			return this.vozesDespedidas.homem[UnityEngine.Random.Range(0, this.vozesDespedidas.qtdeVozesHomem)];
		case VozesPassageiros.Sexo.Mulher:
			return this.vozesDespedidas.mulher[UnityEngine.Random.Range(0, this.vozesDespedidas.qtdeVozesMulher)];
		default:
			return null;
		}
	}

	/// <summary>
	/// Same pattern for the PassouDoPonto group; the 5 s fallback makes the flag clear after 2.5 to
	/// 10 s.
	/// </summary>
	public AudioClip PegaVozPassouDoPonto(VozesPassageiros.Sexo sexo)
	{
		VozesPassageiros.acabouDeTocarVozesPassouDoPonto = true;
		Invoke("ResetVozesPassouDoPonto", UnityEngine.Random.Range(this.tempoDeEsperaVozesPassouDoPonto * 0.5f, this.tempoDeEsperaVozesPassouDoPonto * 2f));
		switch (sexo)
		{
		case VozesPassageiros.Sexo.Homem:
			return this.vozesPassouDoPonto.homem[UnityEngine.Random.Range(0, this.vozesPassouDoPonto.qtdeVozesHomem)];
		case VozesPassageiros.Sexo.Mulher:
			return this.vozesPassouDoPonto.mulher[UnityEngine.Random.Range(0, this.vozesPassouDoPonto.qtdeVozesMulher)];
		default:
			return null;
		}
	}

	/// <summary>
	/// Same pattern for the VelocidadeAlta group; the 25 s fallback gives a cooldown of 12.5 to 50
	/// s.
	/// </summary>
	public AudioClip PegaVozVelocidadeAlta(VozesPassageiros.Sexo sexo)
	{
		VozesPassageiros.acabouDeTocarVozesVelocidadeAlta = true;
		Invoke("ResetVozesVelocidadeAlta", UnityEngine.Random.Range(this.tempoDeEsperaVozesVelocidadeAlta * 0.5f, this.tempoDeEsperaVozesVelocidadeAlta * 2f));
		switch (sexo)
		{
		case VozesPassageiros.Sexo.Homem:
			return this.vozesVelocidadeAlta.homem[UnityEngine.Random.Range(0, this.vozesVelocidadeAlta.qtdeVozesHomem)];
		case VozesPassageiros.Sexo.Mulher:
			return this.vozesVelocidadeAlta.mulher[UnityEngine.Random.Range(0, this.vozesVelocidadeAlta.qtdeVozesMulher)];
		default:
			return null;
		}
	}

	/// <summary>
	/// Same pattern for the VelocidadeBaixa group, also 12.5 to 50 s with its 25 s fallback.
	/// </summary>
	public AudioClip PegaVozVelocidadeBaixa(VozesPassageiros.Sexo sexo)
	{
		VozesPassageiros.acabouDeTocarVozesVelocidadeBaixa = true;
		Invoke("ResetVozesVelocidadeBaixa", UnityEngine.Random.Range(this.tempoDeEsperaVozesVelocidadeBaixa * 0.5f, this.tempoDeEsperaVozesVelocidadeBaixa * 2f));
		switch (sexo)
		{
		case VozesPassageiros.Sexo.Homem:
			return this.vozesVelocidadeBaixa.homem[UnityEngine.Random.Range(0, this.vozesVelocidadeBaixa.qtdeVozesHomem)];
		case VozesPassageiros.Sexo.Mulher:
			return this.vozesVelocidadeBaixa.mulher[UnityEngine.Random.Range(0, this.vozesVelocidadeBaixa.qtdeVozesMulher)];
		default:
			return null;
		}
	}

	/// <summary>
	/// Same pattern for the Reclamacoes group; the 20 s fallback gives 10 to 40 s.
	/// </summary>
	public AudioClip PegaVozReclamacoes(VozesPassageiros.Sexo sexo)
	{
		VozesPassageiros.acabouDeTocarVozesReclamacoes = true;
		Invoke("ResetVozesReclamacoes", UnityEngine.Random.Range(this.tempoDeEsperaVozesReclamacoes * 0.5f, this.tempoDeEsperaVozesReclamacoes * 2f));
		switch (sexo)
		{
		case VozesPassageiros.Sexo.Homem:
			return this.vozesReclamacoes.homem[UnityEngine.Random.Range(0, this.vozesReclamacoes.qtdeVozesHomem)];
		case VozesPassageiros.Sexo.Mulher:
			return this.vozesReclamacoes.mulher[UnityEngine.Random.Range(0, this.vozesReclamacoes.qtdeVozesMulher)];
		default:
			return null;
		}
	}

	/// <summary>
	/// Uses the Freadas group, flag and reset despite the different method name; the 10 s fallback
	/// gives 5 to 20 s.
	/// </summary>
	public AudioClip PegaVozFreadaBrusca(VozesPassageiros.Sexo sexo)
	{
		VozesPassageiros.acabouDeTocarVozesFreadas = true;
		Invoke("ResetVozesFreadas", UnityEngine.Random.Range(this.tempoDeEsperaVozesFreadas * 0.5f, this.tempoDeEsperaVozesFreadas * 2f));
		switch (sexo)
		{
		case VozesPassageiros.Sexo.Homem:
			return this.vozesFreadas.homem[UnityEngine.Random.Range(0, this.vozesFreadas.qtdeVozesHomem)];
		case VozesPassageiros.Sexo.Mulher:
			return this.vozesFreadas.mulher[UnityEngine.Random.Range(0, this.vozesFreadas.qtdeVozesMulher)];
		default:
			return null;
		}
	}

	/// <summary>
	/// Same pattern for the PodeAbrir group; with the Inspector's 600 s the cooldown lasts 300 to
	/// 1200 s.
	/// </summary>
	public AudioClip PegaVozPodeAbrirPraDescer(VozesPassageiros.Sexo sexo)
	{
		VozesPassageiros.acabouDeTocarVozesPodeAbrir = true;
		Invoke("ResetVozesPodeAbrir", UnityEngine.Random.Range(this.tempoDeEsperaVozesPodeAbrir * 0.5f, this.tempoDeEsperaVozesPodeAbrir * 2f));
		switch (sexo)
		{
		case VozesPassageiros.Sexo.Homem:
			return this.vozesPodeAbrir.homem[UnityEngine.Random.Range(0, this.vozesPodeAbrir.qtdeVozesHomem)];
		case VozesPassageiros.Sexo.Mulher:
			return this.vozesPodeAbrir.mulher[UnityEngine.Random.Range(0, this.vozesPodeAbrir.qtdeVozesMulher)];
		default:
			return null;
		}
	}

	/// <summary>
	/// General getter that selects the group by tipo. While that group's flag is set it returns
	/// null and schedules nothing; otherwise it starts the cooldown and returns a random clip for
	/// sexo. A tipo outside the named values, including 0, returns null and touches no flag.
	/// </summary>
	public AudioClip PegaVozAnterior(VozesPassageiros.TipoDeFala tipo, VozesPassageiros.Sexo sexo)
	{
		switch (tipo)
		{
		case VozesPassageiros.TipoDeFala.Saudacao:
			// This early return is what stops a group from repeating during its cooldown, and the
			// per-group getters above do not have it.
			if (VozesPassageiros.acabouDeTocarVozesSaudacoes)
			{
				return null;
			}
			VozesPassageiros.acabouDeTocarVozesSaudacoes = true;
			Invoke("ResetVozesSaudacoes", UnityEngine.Random.Range(this.tempoDeEsperaVozesSaudacoes * 0.5f, this.tempoDeEsperaVozesSaudacoes * 2f));
			switch (sexo)
			{
			case VozesPassageiros.Sexo.Homem:
				return this.vozesSaudacoes.homem[UnityEngine.Random.Range(0, this.vozesSaudacoes.qtdeVozesHomem)];
			case VozesPassageiros.Sexo.Mulher:
				return this.vozesSaudacoes.mulher[UnityEngine.Random.Range(0, this.vozesSaudacoes.qtdeVozesMulher)];
			}
			// Reached only when sexo matched neither case; control goes to the final return null
			// with the cooldown already running, and the same holds for every break below.
			break;
		case VozesPassageiros.TipoDeFala.Despedida:
			if (VozesPassageiros.acabouDeTocarVozesDespedidas)
			{
				return null;
			}
			VozesPassageiros.acabouDeTocarVozesDespedidas = true;
			Invoke("ResetVozesDespedidas", UnityEngine.Random.Range(this.tempoDeEsperaVozesDespedidas * 0.5f, this.tempoDeEsperaVozesDespedidas * 2f));
			switch (sexo)
			{
			case VozesPassageiros.Sexo.Homem:
				return this.vozesDespedidas.homem[UnityEngine.Random.Range(0, this.vozesDespedidas.qtdeVozesHomem)];
			case VozesPassageiros.Sexo.Mulher:
				return this.vozesDespedidas.mulher[UnityEngine.Random.Range(0, this.vozesDespedidas.qtdeVozesMulher)];
			}
			break;
		case VozesPassageiros.TipoDeFala.PassouDoPonto:
			if (VozesPassageiros.acabouDeTocarVozesPassouDoPonto)
			{
				return null;
			}
			VozesPassageiros.acabouDeTocarVozesPassouDoPonto = true;
			Invoke("ResetVozesPassouDoPonto", UnityEngine.Random.Range(this.tempoDeEsperaVozesPassouDoPonto * 0.5f, this.tempoDeEsperaVozesPassouDoPonto * 2f));
			switch (sexo)
			{
			case VozesPassageiros.Sexo.Homem:
				return this.vozesPassouDoPonto.homem[UnityEngine.Random.Range(0, this.vozesPassouDoPonto.qtdeVozesHomem)];
			case VozesPassageiros.Sexo.Mulher:
				return this.vozesPassouDoPonto.mulher[UnityEngine.Random.Range(0, this.vozesPassouDoPonto.qtdeVozesMulher)];
			}
			break;
		case VozesPassageiros.TipoDeFala.VelocidadeAlta:
			if (VozesPassageiros.acabouDeTocarVozesVelocidadeAlta)
			{
				return null;
			}
			VozesPassageiros.acabouDeTocarVozesVelocidadeAlta = true;
			Invoke("ResetVozesVelocidadeAlta", UnityEngine.Random.Range(this.tempoDeEsperaVozesVelocidadeAlta * 0.5f, this.tempoDeEsperaVozesVelocidadeAlta * 2f));
			switch (sexo)
			{
			case VozesPassageiros.Sexo.Homem:
				return this.vozesVelocidadeAlta.homem[UnityEngine.Random.Range(0, this.vozesVelocidadeAlta.qtdeVozesHomem)];
			case VozesPassageiros.Sexo.Mulher:
				return this.vozesVelocidadeAlta.mulher[UnityEngine.Random.Range(0, this.vozesVelocidadeAlta.qtdeVozesMulher)];
			}
			break;
		case VozesPassageiros.TipoDeFala.VelocidadeBaixa:
			if (VozesPassageiros.acabouDeTocarVozesVelocidadeBaixa)
			{
				return null;
			}
			VozesPassageiros.acabouDeTocarVozesVelocidadeBaixa = true;
			Invoke("ResetVozesVelocidadeBaixa", UnityEngine.Random.Range(this.tempoDeEsperaVozesVelocidadeBaixa * 0.5f, this.tempoDeEsperaVozesVelocidadeBaixa * 2f));
			switch (sexo)
			{
			case VozesPassageiros.Sexo.Homem:
				return this.vozesVelocidadeBaixa.homem[UnityEngine.Random.Range(0, this.vozesVelocidadeBaixa.qtdeVozesHomem)];
			case VozesPassageiros.Sexo.Mulher:
				return this.vozesVelocidadeBaixa.mulher[UnityEngine.Random.Range(0, this.vozesVelocidadeBaixa.qtdeVozesMulher)];
			}
			break;
		case VozesPassageiros.TipoDeFala.Reclamacoes:
			if (VozesPassageiros.acabouDeTocarVozesReclamacoes)
			{
				return null;
			}
			VozesPassageiros.acabouDeTocarVozesReclamacoes = true;
			Invoke("ResetVozesReclamacoes", UnityEngine.Random.Range(this.tempoDeEsperaVozesReclamacoes * 0.5f, this.tempoDeEsperaVozesReclamacoes * 2f));
			switch (sexo)
			{
			case VozesPassageiros.Sexo.Homem:
				return this.vozesReclamacoes.homem[UnityEngine.Random.Range(0, this.vozesReclamacoes.qtdeVozesHomem)];
			case VozesPassageiros.Sexo.Mulher:
				return this.vozesReclamacoes.mulher[UnityEngine.Random.Range(0, this.vozesReclamacoes.qtdeVozesMulher)];
			}
			break;
		case VozesPassageiros.TipoDeFala.FreadaBrusca:
			if (VozesPassageiros.acabouDeTocarVozesFreadas)
			{
				return null;
			}
			VozesPassageiros.acabouDeTocarVozesFreadas = true;
			Invoke("ResetVozesFreadas", UnityEngine.Random.Range(this.tempoDeEsperaVozesFreadas * 0.5f, this.tempoDeEsperaVozesFreadas * 2f));
			switch (sexo)
			{
			case VozesPassageiros.Sexo.Homem:
				return this.vozesFreadas.homem[UnityEngine.Random.Range(0, this.vozesFreadas.qtdeVozesHomem)];
			case VozesPassageiros.Sexo.Mulher:
				return this.vozesFreadas.mulher[UnityEngine.Random.Range(0, this.vozesFreadas.qtdeVozesMulher)];
			}
			break;
		case VozesPassageiros.TipoDeFala.PodeAbrirPraDescer:
			if (VozesPassageiros.acabouDeTocarVozesPodeAbrir)
			{
				return null;
			}
			VozesPassageiros.acabouDeTocarVozesPodeAbrir = true;
			Invoke("ResetVozesPodeAbrir", UnityEngine.Random.Range(this.tempoDeEsperaVozesPodeAbrir * 0.5f, this.tempoDeEsperaVozesPodeAbrir * 2f));
			switch (sexo)
			{
			case VozesPassageiros.Sexo.Homem:
				return this.vozesPodeAbrir.homem[UnityEngine.Random.Range(0, this.vozesPodeAbrir.qtdeVozesHomem)];
			case VozesPassageiros.Sexo.Mulher:
				return this.vozesPodeAbrir.mulher[UnityEngine.Random.Range(0, this.vozesPodeAbrir.qtdeVozesMulher)];
			}
			break;
		}
		return null;
	}

	/// <summary>
	/// Invoke targets that end each cooldown. Invoke finds them by their string name, so renaming
	/// any Reset method without changing the matching strings keeps its flag from being cleared
	/// until the next Awake.
	/// </summary>
	private void ResetVozesSaudacoes()
	{
		VozesPassageiros.acabouDeTocarVozesSaudacoes = false;
	}

	private void ResetVozesDespedidas()
	{
		VozesPassageiros.acabouDeTocarVozesDespedidas = false;
	}

	private void ResetVozesPassouDoPonto()
	{
		VozesPassageiros.acabouDeTocarVozesPassouDoPonto = false;
	}

	private void ResetVozesVelocidadeAlta()
	{
		VozesPassageiros.acabouDeTocarVozesVelocidadeAlta = false;
	}

	private void ResetVozesVelocidadeBaixa()
	{
		VozesPassageiros.acabouDeTocarVozesVelocidadeBaixa = false;
	}

	private void ResetVozesReclamacoes()
	{
		VozesPassageiros.acabouDeTocarVozesReclamacoes = false;
	}

	private void ResetVozesFreadas()
	{
		VozesPassageiros.acabouDeTocarVozesFreadas = false;
	}

	private void ResetVozesPodeAbrir()
	{
		VozesPassageiros.acabouDeTocarVozesPodeAbrir = false;
	}

	/// <summary>
	/// Serializable so the Inspector shows the clip arrays for each group; the qtde fields appear
	/// there too, but Awake overwrites them with the array lengths.
	/// </summary>
	[Serializable]
	public class VozesGravadas
	{
		public AudioClip[] homem;
		public AudioClip[] mulher;
		public int qtdeVozesHomem;
		public int qtdeVozesMulher;
	}

	/// <summary>
	/// Numbering starts at 1, so the default value 0 matches no getter case and yields null.
	/// </summary>
	public enum Sexo
	{
		Homem = 1,
		Mulher
	}

	/// <summary>
	/// Each named value selects one clip group in PegaVozAnterior; like Sexo it starts at 1, so 0
	/// returns null.
	/// </summary>
	public enum TipoDeFala
	{
		Saudacao = 1,
		Despedida,
		PassouDoPonto,
		VelocidadeAlta,
		VelocidadeBaixa,
		Reclamacoes,
		FreadaBrusca,
		PodeAbrirPraDescer
	}
}
