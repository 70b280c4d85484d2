using RootMotion.FinalIK;
using UnityEngine;
using _GetOverIt.Content._Programmers.Scripts.Character;


/// <summary>
/// Switches the player between the animated state and the ragdoll. Kill and Revive undo each
/// other's steps.
/// </summary>
public class CharacterDeath : MonoBehaviour {

    [SerializeField] private GameObject _ik;                                // Объект с IK и аниматором персонажа
    [SerializeField] private HammerController _hammerController;            // Для прекращения вращения при смерти
    [SerializeField] private HammerGO _hammer;                              // Для дальнейнего вращения

    [Header("Ragdoll")]
    [SerializeField] private Rigidbody[] _rigidbodies;                      // Для включения и отключения кинематических и коллайдерных компонентов рэгдола
    [SerializeField] private Collider[] _colliders;

    private GameObject _fake;                                               // Фейковый значок молотка
    private Transform _spawn;                                               // Спавн игрока

    private bool _isDead;                                                   // Чтобы случайно не умереть несколько раз
    [HideInInspector]
    public GameObject EffectTrap;                                        // Эффект смерти игрока

    public void Kill(Transform spawn)
    {
        if (_isDead) return;                                                // Учитываем если игрок уже мертв
        _isDead = true;
        // Revive moves the player to this transform, so Kill must run before Revive.
        _spawn = spawn;
        GameControl gameControl = FindObjectOfType<GameControl>();          // Нахождение скриптов ГеймКонтрола и запись его в память
        // Заморозка IK и других скриптов и компонетов, аниматор анимирует транфомы исталтора что бы не было двух костей с двумя врашения

        foreach (var x in _ik.GetComponents<LookAtIK>()) x.enabled = false;
        // The animator and IK are stopped before the ragdoll takes over, so they do not keep
        // driving bones that physics now moves.
        _ik.GetComponent<FullBodyBipedIK>().enabled = false;
        _ik.GetComponent<Animator>().enabled = false;

        gameControl.OnDead();

        _hammerController.Disable();                                        // Запрет на повор значка молоточка

        // The copy takes the real hammer's pose before that hammer is hidden, so the swap is not
        // visible.
        var fake = Instantiate(_hammer);                                    // Создание фейкового вращающего значка молотка
        fake.transform.position = _hammerController.transform.position;
        fake.transform.localScale = _hammerController.transform.localScale;
        fake.transform.rotation = _hammerController.transform.rotation;
        fake.transform.SetParent(null);

        _hammer.gameObject.SetActive(false);                                // Скрытие основного значка
        fake.SetFree();                                                     // Разворачиваем фейковый значок

        _fake = fake.gameObject;

        RagdollKinematic(false);                                            // Включние ирагдола
        RagdollColliders(true);

        // The main collider is turned off while the ragdoll colliders are on, so the two sets do
        // not collide with each other.
        GetComponent<Collider>().enabled = false;                           // Отключение коллайдера игрока

        if (EffectTrap != null) EffectTrap.SetActive(true);                         // Послесмертный эффект
    }

    /// <summary>
    /// Relies on _spawn set by Kill. Without an earlier Kill, _spawn is null and reading its
    /// position fails.
    /// </summary>
    public void Revive()
    {
        GameControl gameControl = FindObjectOfType<GameControl>();
        _isDead = false;

        foreach (var x in _ik.GetComponents<LookAtIK>()) x.enabled = true;
        _ik.GetComponent<FullBodyBipedIK>().enabled = true;
        _ik.GetComponent<Animator>().enabled = true;

        Destroy(_fake);                                                     // Уничтожение фейка

        gameControl.OnRevive();                                             // Размрозка гейкнтрола

        _hammerController.Enable();                                         // Разрешение на вращени значка
        _hammer.gameObject.SetActive(true);                                 // Отображение значка

        RagdollKinematic(true);                                             // Отключение ирагдола
        RagdollColliders(false);
        GetComponent<Collider>().enabled = true;                            // Включение коллайдера

        // The move happens after the ragdoll turns kinematic, and the camera then snaps to the
        // player instead of panning from where they died.
        transform.position = _spawn.position;                               // Перемещение человека в спавн кординаты

        CameraFollow.ResetPosition();                                       // Сброс позиции камеры на персонажа

        if (EffectTrap!=null) EffectTrap.SetActive(false);
        
    }

    /// <summary>
    /// true hands the ragdoll bodies back to animation; false lets physics move them.
    /// </summary>
    private void RagdollKinematic(bool active)
    {
        for (int i = 0; i < _rigidbodies.Length; i++) _rigidbodies[i].isKinematic = active;
    }

    private void RagdollColliders(bool active)
    {
        for (int i = 0; i < _colliders.Length; i++) _colliders[i].enabled = active;
    }
}
