/*
 * Unity component that only exposes a Passageiros reference, assigned from elsewhere.
 */
using UnityEngine;

public class Catraca : MonoBehaviour
{
	public Passageiros passageiroNaCatraca;
}
