/*
 * A room that can be switched on and off, restarting its particle effects when switched on. Its
 * trigger records in the entering PlayerMotor which rooms the player occupies, using two slots.
 */
using System.Collections.Generic;
using UnityEngine;

public class Room : MonoBehaviour
{
    [SerializeField]
    private LightsSwitcher lightsSwitcher;

    private List<ParticleSystem> particles;
    private void Awake()
    {
        ParticleSystem[] particleSystems = GetComponentsInChildren<ParticleSystem>();
        particles = new List<ParticleSystem>();

        for(int i = 0; i < particleSystems.Length; i++)
        {
            particles.Add(particleSystems[i]);
        }
    }
    private void Start()
    {
    }


    public void ActiveRoom(bool _toActive)
    {
        // Returns early when already in the requested state, so particles restart only on a real
        // activation.
        if(gameObject.activeSelf == _toActive)
        {      
            return;
        }

        gameObject.SetActive(_toActive);
        if (_toActive)
        {
            for (int i = 0; i < particles.Count; i++)
            {
                particles[i].Play(true);
            }
            
        }
   
    }

    private void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        PlayerMotor _player;
        if (other.TryGetComponent(out _player))
        {
            // The first room fills A and a second fills B; any further room overwrites B.
            if (_player.currentRoomA == null)
            {
                _player.currentRoomA = this;
            }
            else
            {
                _player.currentRoomB = this;
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {

    }

    private void OnTriggerExit(Collider other)
    {
        PlayerMotor _player;
        if (other.TryGetComponent(out _player))
        {

            // Any room other than B clears A. For example, after entering R1 then R2 (A=R1, B=R2),
            // leaving R1 clears A and leaves B=R2.
            if (_player.currentRoomB == this)
            {
                _player.currentRoomB = null;
            }
            else
            {
                _player.currentRoomA = null;
            }
        }
    }
}
