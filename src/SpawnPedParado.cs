/*
 * Places one pooled standing or seated person at this point and starts a random animation variant
 * for the configured pose. Start first removes the spawner when static scene people are disabled.
 * Spawn then checks that nothing was spawned yet, that scene people are on, and that it is not
 * raining over an uncovered spot. The person is parented here, reset to zero local position and
 * rotation, given its Animator parameter, and activated only after that setup.
 */
using UnityEngine;

public class SpawnPedParado : MonoBehaviour {

    private Animator anim;
    /// <summary>
    /// The hashes are computed once per instance, so SetInteger avoids string lookups on each call.
    /// </summary>
    private readonly int idAnimStandingTalking = Animator.StringToHash("emPeConversando");
    private readonly int idAnimStandingAlone = Animator.StringToHash("emPeSozinho");
    private readonly int idAnimSittingTalking = Animator.StringToHash("sentadoConversando");
    private readonly int idAnimSittingAlone = Animator.StringToHash("sentadoSozinho");

    public enum TipoAnim { emPeConversando, emPeSozinho, sentadoConversando, sentadoSozinho}

    private bool temPessoa = false;
    
    public TipoAnim tipo;

    // Start is called before the first frame update
    void Start()
    {
        if (MEPCONTROL.usarPessoasParadasCenario == false)
        {
            Destroy(gameObject);
            return;
        }
        Spawn();
    }

    public bool ehAreaDescoberta = false;

    private void ResetAllAnims()
    {
        anim.SetInteger(idAnimStandingTalking, -1);
        anim.SetInteger(idAnimSittingAlone, -1);
        anim.SetInteger(idAnimSittingTalking, -1);
        anim.SetInteger(idAnimSittingAlone, -1);
    }

    void Spawn()
    {
        if (temPessoa)
        {
            return;
        }

        if (!MEPCONTROL.usarPessoasNoCenario)
        {
            return;
        }

        if (MEPCONTROL.TahChovendo && ehAreaDescoberta)
        {
            return;
        }

        // The pool can return null; in that case nothing is placed and temPessoa stays false, so a
        // later Spawn call may try again.
        GameObject pessoa = PoolPessoasParadas.GetPessoaStatic();
        if (pessoa != null)
        {
            temPessoa = true;
            pessoa.transform.SetParent(transform);
            pessoa.transform.localPosition = Vector3.zero;
            pessoa.transform.localRotation = Quaternion.identity;
            anim = pessoa.GetComponent<Animator>();

            switch (tipo)
            {
                case TipoAnim.emPeConversando:
                    // Integer Random.Range excludes the maximum, so standing variants are 0 to 4
                    // and seated-talking variants are 0 to 22. Root motion is switched on only for
                    // the two standing poses.
                    anim.SetInteger(idAnimStandingTalking, Random.Range(0, 5));
                    anim.applyRootMotion = true;
                    break;
                case TipoAnim.emPeSozinho:
                    anim.SetInteger(idAnimStandingAlone, Random.Range(0, 5));
                    anim.applyRootMotion = true;
                    break;
                case TipoAnim.sentadoConversando:
                    anim.SetInteger(idAnimSittingTalking, Random.Range(0, 23));
                    break;
                case TipoAnim.sentadoSozinho:
                    anim.SetInteger(idAnimSittingAlone, Random.Range(0, 5));
                    break;
            }
            pessoa.SetActive(true);
        }
    }
}
