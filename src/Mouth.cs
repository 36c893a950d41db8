/*
 * Keeps exactly one of six child mouth objects visible, chosen from the pet state returned by
 * Configuration.Instance.getPetState() and from the state playing on the Animator's base layer.
 * Start picks the first mouth and records the state in _lastPetState. After that, Update calls
 * setMouth every frame, and setMouth only switches mouths when the pet state differs from
 * _lastPetState. When the new mouth would clash with an eating, jumping or swallowing animation,
 * setMouth defers it by raising changeState and zeroing dtChangeMouth. changeMouthState then
 * retries each frame until the animator reaches a resting state. traga and desactiveAllMouths are
 * public overrides that change the mouths without touching that shared state.
 */
using UnityEngine;

/// <summary>
/// Clase Mouth  
/// En esta clase se controla todo lo referente a la boca del pet en pantalla
/// Esta compuesta por diferentes hijos cada una representando a una accion especifica de la boca
/// </summary>
public class Mouth : MonoBehaviour {
    // ---------- Variables privadas ----------

    /// <summary>
    /// Bocas del pet 
    /// </summary>
    [SerializeField] private GameObject _mouthIdle;
    /// <summary>
    /// Every block that changes the mouth sets exactly one of these six objects active and the
    /// other five inactive. The only exception is desactiveAllMouths, which leaves all six
    /// inactive.
    /// </summary>
    [SerializeField] private GameObject _mouthHappy;
    [SerializeField] private GameObject _mouthSad;
    [SerializeField] private GameObject _mouthSleep;
    [SerializeField] private GameObject _mouthOpen;
    [SerializeField] private GameObject _mouthDisconforme;

    /// <summary>
    /// This is the pet state the mouth last reacted to. setMouth compares the current state against
    /// it so its switch runs only once per change. It is overwritten before the switch runs, even
    /// when the mouth change is deferred, so the retry has to be driven by changeState rather than
    /// by this value.
    /// </summary>
    ePetState _lastPetState;

    /// <summary>
    /// Every check reads layer 0 of this Animator and matches state names such as "come", "traga",
    /// "Idle salta", "Risa" and the resting idle states.
    /// </summary>
    [SerializeField] private Animator _animator;

    //Variables para el cambio de boca temporal en algunos estados
    bool changeState;
    /// <summary>
    /// Holds seconds accumulated since setMouth last deferred a change. It is reset to zero only in
    /// setMouth, not when changeMouthState fires or re-arms. After a re-arm it is therefore usually
    /// already above 0.03, and the next resting frame applies the change at once.
    /// </summary>
    float dtChangeMouth;

    // ---------- Funciones ----------

    /// <summary>
    /// Metodo Start
    /// Ni bien se instancio la clase.. aca se hacen todos los menesteres antes de que arranque..
    /// </summary>
    void Start() {
        // Inicializo las variables
        _lastPetState = Configuration.Instance.getPetState();
        // Because _lastPetState was just set to the current state, setMouth will not revisit this
        // choice until the pet state changes. Any case skipped here keeps whatever mouths were
        // active in the scene until then.
        switch (_lastPetState) {
            case ePetState.Idle:
                // If layer 0 is playing "come", nothing is changed for Idle. No retry is scheduled
                // either, since changeState stays false.
                if ( ! _animator.GetCurrentAnimatorStateInfo ( 0 ).IsName ( "come" ) ) {
                    if ( ! _animator.GetCurrentAnimatorStateInfo ( 0 ).IsName ( "come" ) ) {
                        _mouthIdle.SetActive(true);
                        _mouthHappy.SetActive(false);
                        _mouthSad.SetActive(false);
                        _mouthSleep.SetActive(false);
                        _mouthOpen.SetActive(false);
                        _mouthDisconforme.SetActive(false);
                    }
                }
                break;
            case ePetState.Hungry:
                if ( ! _animator.GetCurrentAnimatorStateInfo ( 0 ).IsName ( "come" ) ) {
                    if ( ! _animator.GetCurrentAnimatorStateInfo ( 0 ).IsName ( "come" ) ) {
                        _mouthIdle.SetActive(false);
                        _mouthHappy.SetActive(false);
                        _mouthSad.SetActive(false);
                        _mouthSleep.SetActive(false);
                        _mouthOpen.SetActive(false);
                        // Hungry is shown with the disconforme mouth, the same one used while
                        // swallowing.
                        _mouthDisconforme.SetActive(true);
                    }
                }
                break;
            case ePetState.Sad:
                if ( ! _animator.GetCurrentAnimatorStateInfo ( 0 ).IsName ( "come" ) ) {
                    if ( ! _animator.GetCurrentAnimatorStateInfo ( 0 ).IsName ( "come" ) ) {
                        // Sad shows the sad mouth here, the same face that setMouth gives Sad
                        // after a later switch.
                        _mouthIdle.SetActive(false);
                        _mouthHappy.SetActive(false);
                        _mouthSad.SetActive(true);
                        _mouthSleep.SetActive(false);
                        _mouthOpen.SetActive(false);
                        _mouthDisconforme.SetActive(false);
                    }
                }
                break;
            case ePetState.Sick:
                if ( ! _animator.GetCurrentAnimatorStateInfo ( 0 ).IsName ( "come" ) ) {
                    if ( ! _animator.GetCurrentAnimatorStateInfo ( 0 ).IsName ( "come" ) ) {
                        // Sick and Tired both reuse the idle mouth.
                        _mouthIdle.SetActive(true);
                        _mouthHappy.SetActive(false);
                        _mouthSad.SetActive(false);
                        _mouthSleep.SetActive(false);
                        _mouthOpen.SetActive(false);
                        _mouthDisconforme.SetActive(false);
                    }
                }
                break;
            case ePetState.Tired:
                if ( ! _animator.GetCurrentAnimatorStateInfo ( 0 ).IsName ( "come" ) ) {
                    if( ! _animator.GetCurrentAnimatorStateInfo ( 0 ).IsName ( "come" ) ) {
                        _mouthIdle.SetActive(true);
                        _mouthHappy.SetActive(false);
                        _mouthSad.SetActive(false);
                        _mouthSleep.SetActive(false);
                        _mouthOpen.SetActive(false);
                        _mouthDisconforme.SetActive(false);
                    }
                }
                break;
            // Happy and Sleep are applied regardless of the animation that is playing.
            case ePetState.Happy:
                _mouthIdle.SetActive(false);
                _mouthHappy.SetActive(true);
                _mouthSad.SetActive(false);
                _mouthSleep.SetActive(false);
                _mouthOpen.SetActive(false);
                _mouthDisconforme.SetActive(false);
                break;
            case ePetState.Sleep:
                _mouthIdle.SetActive(false);
                _mouthHappy.SetActive(false);
                _mouthSad.SetActive(false);
                _mouthSleep.SetActive(true);
                _mouthOpen.SetActive(false);
                _mouthDisconforme.SetActive(false);
                break;
            // Eat checks the animation. "come" shows the open mouth and "traga" shows the
            // disconforme mouth. Any other animation falls back to the open mouth.
            case ePetState.Eat:
                if ( _animator.GetCurrentAnimatorStateInfo ( 0 ).IsName ( "come" ) ) {
                    _mouthIdle.SetActive(false);
                    _mouthHappy.SetActive(false);
                    _mouthSad.SetActive(false);
                    _mouthSleep.SetActive(false);
                    _mouthOpen.SetActive(true);
                    _mouthDisconforme.SetActive(false);
                } else if ( _animator.GetCurrentAnimatorStateInfo ( 0 ).IsName ( "traga" ) ) {
                    _mouthIdle.SetActive(false);
                    _mouthHappy.SetActive(false);
                    _mouthSad.SetActive(false);
                    _mouthSleep.SetActive(false);
                    _mouthOpen.SetActive(false);
                    _mouthDisconforme.SetActive(true);
                } else {
                    _mouthIdle.SetActive(false);
                    _mouthHappy.SetActive(false);
                    _mouthSad.SetActive(false);
                    _mouthSleep.SetActive(false);
                    _mouthOpen.SetActive(true);
                    _mouthDisconforme.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Metodo que se actualiza cada frame.
    /// </summary>
    void Update () {
        // setMouth runs first, so a deferral raised this frame already gets this frame's
        // deltaTime. changeMouthState may then run in the same frame.
        setMouth();
        if(changeState) {
            // For example, at 60 fps the deferring frame adds about 0.0167 s, which is not above
            // 0.03. The next frame reaches about 0.0333, so a change can apply on the second frame
            // at the earliest.
            dtChangeMouth += Time.deltaTime;
            changeMouthState();
        }
    }


    // SET MOUTH___________________________________________________________________________

    /// <summary>
    /// Metodo setMouth 
    /// Se pregunta por la prioridad y evalua a que estado tiene que entrar.
    /// </summary>
    public void setMouth() {
        // The state is read fresh each frame and compared to the last one handled. A pet that
        // stays in one state costs only this comparison.
        ePetState actualPetState = Configuration.Instance.getPetState();
        if(_lastPetState != actualPetState) {
            _lastPetState = actualPetState;

            switch(actualPetState) {
                case ePetState.Idle:
                    // Any of "come", "Idle salta" or "traga" on layer 0 blocks the idle mouth. The
                    // change is then handed to changeMouthState instead.
                    if( ! _animator.GetCurrentAnimatorStateInfo ( 0 ).IsName ( "come" ) &&
                        ! _animator.GetCurrentAnimatorStateInfo ( 0 ).IsName ( "Idle salta" ) &&
                        ! _animator.GetCurrentAnimatorStateInfo ( 0 ).IsName ( "traga" ) ) {
                        _mouthIdle.SetActive(true);
                        _mouthHappy.SetActive(false);
                        _mouthSad.SetActive(false);
                        _mouthSleep.SetActive(false);
                        _mouthOpen.SetActive(false);
                        _mouthDisconforme.SetActive(false);
                    } else {
                        changeState = true;
                        // The timer restarts at every new deferral, even when an earlier retry is
                        // still pending.
                        dtChangeMouth = 0;
                    }
                    break;

                // Hungry, Sick, Tired and Sad use the same three-animation guard and the same
                // deferral as Idle. Only the mouth they show differs.
                case ePetState.Hungry:
                    if( ! _animator.GetCurrentAnimatorStateInfo ( 0 ).IsName ( "come" ) &&
                        ! _animator.GetCurrentAnimatorStateInfo ( 0 ).IsName ( "Idle salta" ) &&
                        ! _animator.GetCurrentAnimatorStateInfo ( 0 ).IsName ( "traga" )) {
                        _mouthIdle.SetActive(false);
                        _mouthHappy.SetActive(false);
                        _mouthSad.SetActive(false);
                        _mouthSleep.SetActive(false);
                        _mouthOpen.SetActive(false);
                        _mouthDisconforme.SetActive(true);
                    } else {
                        changeState = true;
                        dtChangeMouth = 0;
                    }
                    break;

                case ePetState.Sick:
                    if(! _animator.GetCurrentAnimatorStateInfo(0).IsName("come") &&
                        !_animator.GetCurrentAnimatorStateInfo(0).IsName("Idle salta") &&
                        !_animator.GetCurrentAnimatorStateInfo(0).IsName("traga")) {
                        _mouthIdle.SetActive(true);
                        _mouthHappy.SetActive(false);
                        _mouthSad.SetActive(false);
                        _mouthSleep.SetActive(false);
                        _mouthOpen.SetActive(false);
                        _mouthDisconforme.SetActive(false);
                    } else {
                        changeState = true;
                        dtChangeMouth = 0;
                    }
                    break;

                case ePetState.Tired:
                    if(! _animator.GetCurrentAnimatorStateInfo(0).IsName("come") &&
                        !_animator.GetCurrentAnimatorStateInfo(0).IsName("Idle salta") &&
                        !_animator.GetCurrentAnimatorStateInfo(0).IsName("traga")) {
                        _mouthIdle.SetActive(true);
                        _mouthHappy.SetActive(false);
                        _mouthSad.SetActive(false);
                        _mouthSleep.SetActive(false);
                        _mouthOpen.SetActive(false);
                        _mouthDisconforme.SetActive(false);
                    } else {
                        changeState = true;
                        dtChangeMouth = 0;
                    }
                    break;

                // Happy, Sleep and Eat never defer. They also leave changeState as it is, so a
                // retry armed by an earlier state still runs later and re-reads whatever state is
                // current then.
                case ePetState.Happy:
                    _mouthIdle.SetActive(false);
                    _mouthHappy.SetActive(true);
                    _mouthSad.SetActive(false);
                    _mouthSleep.SetActive(false);
                    _mouthOpen.SetActive(false);
                    _mouthDisconforme.SetActive(false);
                    break;

                case ePetState.Sad:
                    if(! _animator.GetCurrentAnimatorStateInfo(0).IsName("come") &&
                        !_animator.GetCurrentAnimatorStateInfo(0).IsName("Idle salta") &&
                        !_animator.GetCurrentAnimatorStateInfo(0).IsName("traga")) {
                        _mouthIdle.SetActive(false);
                        _mouthHappy.SetActive(false);
                        _mouthSad.SetActive(true);
                        _mouthSleep.SetActive(false);
                        _mouthOpen.SetActive(false);
                        _mouthDisconforme.SetActive(false);
                    } else {
                        changeState = true;
                        dtChangeMouth = 0;
                    }
                    break;

                case ePetState.Sleep:
                    _mouthIdle.SetActive(false);
                    _mouthHappy.SetActive(false);
                    _mouthSad.SetActive(false);
                    _mouthSleep.SetActive(true);
                    _mouthOpen.SetActive(false);
                    _mouthDisconforme.SetActive(false);
                    break;

                // This runs once, when the state becomes Eat. Later switches between "come" and
                // "traga" during Eat do not update the mouth unless traga is called or the pet
                // state changes.
                case ePetState.Eat:
                    if(_animator.GetCurrentAnimatorStateInfo(0).IsName("come")) {
                        _mouthIdle.SetActive(false);
                        _mouthHappy.SetActive(false);
                        _mouthSad.SetActive(false);
                        _mouthSleep.SetActive(false);
                        _mouthOpen.SetActive(true);
                        _mouthDisconforme.SetActive(false);
                    } else if(_animator.GetCurrentAnimatorStateInfo(0).IsName("traga")) {
                        _mouthIdle.SetActive(false);
                        _mouthHappy.SetActive(false);
                        _mouthSad.SetActive(false);
                        _mouthSleep.SetActive(false);
                        _mouthOpen.SetActive(false);
                        _mouthDisconforme.SetActive(true);
                    } else {
                        _mouthIdle.SetActive(false);
                        _mouthHappy.SetActive(false);
                        _mouthSad.SetActive(false);
                        _mouthSleep.SetActive(false);
                        _mouthOpen.SetActive(true);
                        _mouthDisconforme.SetActive(false);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Metodo traga
    /// </summary>
    public void traga() {
        // Shows the disconforme mouth directly. _lastPetState and changeState are not touched, so
        // setMouth will not undo this until the pet state changes. A pending changeMouthState
        // retry can still replace it.
        _mouthIdle.SetActive(false);
        _mouthHappy.SetActive(false);
        _mouthSad.SetActive(false);
        _mouthSleep.SetActive(false);
        _mouthOpen.SetActive(false);
        _mouthDisconforme.SetActive(true);
    }

    /// <summary>
    /// Metodo que busca el estado de la mascota e intenta cambiar el estado de la boca. 
    /// </summary>
    private void changeMouthState() {
        // The retry waits until layer 0 is in one of these four resting states. Until then it
        // returns without doing anything while dtChangeMouth keeps growing.
        if(_animator.GetCurrentAnimatorStateInfo(0).IsName("Respira") ||
            _animator.GetCurrentAnimatorStateInfo(0).IsName("Idle aburrido") ||
            _animator.GetCurrentAnimatorStateInfo(0).IsName("Idle enfermo") ||
            _animator.GetCurrentAnimatorStateInfo(0).IsName("Idle suenio")) {

            // The delay keeps a just-deferred change from applying before at least 0.03 s have
            // passed since setMouth armed it.
            if(dtChangeMouth > 0.03f) {
                // Recupero el estado de la mascota
                ePetState actualPet = Configuration.Instance.getPetState();
                // The retry is cleared before the switch. Only the Idle, Happy and Sad cases can
                // raise it again, when their check fails.
                changeState = false;

                switch(actualPet) {
                    // The current state is applied, not the one that caused the deferral. If the
                    // pet moved on in the meantime, the newer state's mouth is the one shown.
                    case ePetState.Idle:
                        if(! _animator.GetCurrentAnimatorStateInfo(0).IsName("come") &&
                        ! _animator.GetCurrentAnimatorStateInfo(0).IsName("come")) {
                            _mouthIdle.SetActive(true);
                            _mouthHappy.SetActive(false);
                            _mouthSad.SetActive(false);
                            _mouthSleep.SetActive(false);
                            _mouthOpen.SetActive(false);
                            _mouthDisconforme.SetActive(false);
                        } else {
                            changeState = true;
                        }
                        break;

                    // Unlike Idle and Sad, these three cases do not re-arm when their check fails.
                    // In that case the retry simply ends with the mouths unchanged.
                    case ePetState.Hungry:
                        if(! _animator.GetCurrentAnimatorStateInfo(0).IsName("come") &&
                        ! _animator.GetCurrentAnimatorStateInfo(0).IsName("come")) {
                            _mouthIdle.SetActive(false);
                            _mouthHappy.SetActive(false);
                            _mouthSad.SetActive(false);
                            _mouthSleep.SetActive(false);
                            _mouthOpen.SetActive(false);
                            _mouthDisconforme.SetActive(true);
                        }
                        break;

                    case ePetState.Sick:
                        if(! _animator.GetCurrentAnimatorStateInfo(0).IsName("come") &&
                        ! _animator.GetCurrentAnimatorStateInfo(0).IsName("come")) {
                            _mouthIdle.SetActive(true);
                            _mouthHappy.SetActive(false);
                            _mouthSad.SetActive(false);
                            _mouthSleep.SetActive(false);
                            _mouthOpen.SetActive(false);
                            _mouthDisconforme.SetActive(false);
                        }
                        break;

                    case ePetState.Tired:
                        if(! _animator.GetCurrentAnimatorStateInfo(0).IsName("come") &&
                        ! _animator.GetCurrentAnimatorStateInfo(0).IsName("come")) {
                            _mouthIdle.SetActive(true);
                            _mouthHappy.SetActive(false);
                            _mouthSad.SetActive(false);
                            _mouthSleep.SetActive(false);
                            _mouthOpen.SetActive(false);
                            _mouthDisconforme.SetActive(false);
                        }
                        break;

                    case ePetState.Happy:
                        // The happy mouth waits while "Risa" is playing. changeState is raised
                        // again so the next resting frame tries once more.
                        if(! _animator.GetCurrentAnimatorStateInfo(0).IsName("Risa")) {
                            _mouthIdle.SetActive(false);
                            _mouthHappy.SetActive(true);
                            _mouthSad.SetActive(false);
                            _mouthSleep.SetActive(false);
                            _mouthOpen.SetActive(false);
                            _mouthDisconforme.SetActive(false);
                        } else {
                            changeState = true;
                        }
                        break;

                    case ePetState.Sad:
                        if(! _animator.GetCurrentAnimatorStateInfo(0).IsName("come") &&
                        ! _animator.GetCurrentAnimatorStateInfo(0).IsName("come")) {
                            _mouthIdle.SetActive(false);
                            _mouthHappy.SetActive(false);
                            _mouthSad.SetActive(true);
                            _mouthSleep.SetActive(false);
                            _mouthOpen.SetActive(false);
                            _mouthDisconforme.SetActive(false);
                        } else {
                            changeState = true;
                        }
                        break;

                    // Sleep and Eat are applied without a further animation check here, using the
                    // same mouth choices as setMouth.
                    case ePetState.Sleep:
                        _mouthIdle.SetActive(false);
                        _mouthHappy.SetActive(false);
                        _mouthSad.SetActive(false);
                        _mouthSleep.SetActive(true);
                        _mouthOpen.SetActive(false);
                        _mouthDisconforme.SetActive(false);
                        break;

                    case ePetState.Eat:
                        // The outer check already requires a resting state, so in practice this
                        // branch resolves to the final fallback: the open mouth.
                        if(_animator.GetCurrentAnimatorStateInfo(0).IsName("come")) {
                            _mouthIdle.SetActive(false);
                            _mouthHappy.SetActive(false);
                            _mouthSad.SetActive(false);
                            _mouthSleep.SetActive(false);
                            _mouthOpen.SetActive(true);
                            _mouthDisconforme.SetActive(false);
                        } else if(_animator.GetCurrentAnimatorStateInfo(0).IsName("traga")) {
                            _mouthIdle.SetActive(false);
                            _mouthHappy.SetActive(false);
                            _mouthSad.SetActive(false);
                            _mouthSleep.SetActive(false);
                            _mouthOpen.SetActive(false);
                            _mouthDisconforme.SetActive(true);
                        } else {
                            _mouthIdle.SetActive(false);
                            _mouthHappy.SetActive(false);
                            _mouthSad.SetActive(false);
                            _mouthSleep.SetActive(false);
                            _mouthOpen.SetActive(true);
                            _mouthDisconforme.SetActive(false);
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Metodo desactiveAllMouths 
    /// Desactiva todas las bocas. 
    /// </summary>
    public void desactiveAllMouths() {
        // Hides every mouth. They stay hidden until the pet state changes or a pending retry
        // fires, because neither _lastPetState nor changeState is reset here.
        _mouthIdle.SetActive(false);
        _mouthHappy.SetActive(false);
        _mouthSad.SetActive(false);
        _mouthSleep.SetActive(false);
        _mouthOpen.SetActive(false);
        _mouthDisconforme.SetActive(false);
    }
}
