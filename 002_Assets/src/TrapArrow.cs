/*
 * Fires a copy of a hidden arrow template at a target each time active is set. Update polls for a
 * CharacterController until one exists. If player was empty, it takes that controller's object and
 * aims at a deep child of the WinAnimations root. A set flag is consumed, and a clone is placed at
 * the template's position, initialised and shown.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using Vector3 = UnityEngine.Vector3;
using DraneTro;
using Assets._GetOverIt.Content._Programmers.Scripts.Character;
using CharacterController = Assets._GetOverIt.Content._Programmers.Scripts.Character.CharacterController;

//скрипт стреляющей стрелы
public class TrapArrow : MonoBehaviour
{    
    [Header("Через какой промежуток времени - выстреливать стрелу? (с)")]
    public float delay = 3f;    // через какое время

    [Header("Вкл/выкл")]
    public bool active;   // активация триггера

    [Header("Цель (сюда полетит стрела")]
    public Transform target;

    [Header("Меш стрелы")]
    public TrapArrowFly arrowMesh;

    [Header("Префаб игрока")]
    [NotNull] public GameObject player;
    /// <summary>
    /// True until a CharacterController is found; while true, the scene is searched every frame.
    /// </summary>
    bool getCharacter;

    private void Start()
    {
        // при активатии спрятать меш стрелы
        this.arrowMesh.gameObject.SetActive(false);
        getCharacter = true;
    }

    void Update()
    {
        if (getCharacter == true)
        {
            // The implicit UnityEngine.Object bool conversion is true only when an instance
            // exists.
            if (FindObjectOfType<CharacterController>() == true)
            {
                // If player was assigned in the inspector, this is skipped and target keeps its
                // inspector value.
                if (player == null)
                {
                    player = FindObjectOfType<CharacterController>().gameObject;
                    target = FindObjectOfType<WinAnimations>().m_Root.GetChild(0).GetChild(0).GetChild(0).GetChild(0);
                }
                if (player != null) { getCharacter = false; }
            }
        }

        if (active == true)
        {
            // Cleared first, so one setting of the flag fires exactly one arrow.
            active = false;

            var direction = target.position - this.transform.position;
            // The direction's components are used directly as Euler angles, with 180 added to z.
            var arrowEuler = new Vector3(direction.x, direction.y, direction.z + 180);
            var arrow = Instantiate(this.arrowMesh, Vector3.zero, Quaternion.identity);
            arrow.transform.position = this.arrowMesh.transform.position;   // вернуть в позицию для выстрела
            arrow.Init(arrow.transform.position, target.position, arrowEuler);
            // A clone of the inactive template starts inactive, so it appears only after Init.
            arrow.gameObject.SetActive(true);
        }
    }
}    
