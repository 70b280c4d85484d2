using UnityEngine;

public class PhysDamagedPlatform : MonoBehaviour//DLP - разрушение платформы
{
    [Header("Здоровье")]
    public int Health = 100;
    [Header("Прочность")]
    public int Strength = 10;

    [Header("Настройки отображения ХП")]
    public GameObject TextPosition;//Текст отображения ХП
    public Font textFont; //Шрифт отображения ХП
    public int textSize = 50;
    public Color fullHPColor = Color.green; //Цвет текста при полном ХП
    public Color lowHPColor = Color.red; //Цвет при минимальном ХП

    //--------------------------------------------------------       

    [Header("Объекты для уничтожения")]
    public GameObject destroyableObject; // gameObject для уничтожения
    [Header("Руины")]
    public GameObject ruins; // руины
    [Header("Эффекты при разрушении")]
    public GameObject particleSystemEffects; //Эффект при уничтожении платформы  
    GUIStyle _textStyle; //Стиль текста ГУИ для отображения количества ХП
    int _fullHP; // Целое значение полного ХП (для подсчета).

    void Awake() //Настройка отображения ХП
    {
        GUI.depth = 9999;
        // This captures the starting health before any hit, and the colour ratio divides by it, so
        // Health must start above zero.
        _fullHP = Health;
        _textStyle = new GUIStyle
        {
            fontSize = textSize,
            alignment = TextAnchor.MiddleCenter
        };
        if (textFont) _textStyle.font = textFont;
        _textStyle.normal.textColor = fullHPColor;
    }

    //----------------------------------------------------------- 

    void OnCollisionEnter(Collision collision) //Обработка коллизий
    {
        // The cast truncates, so a relative speed of 12.9 counts as 12.
        int impact = (int)collision.relativeVelocity.magnitude; //Сила полученая "платформой"       
        // Only impacts strictly above Strength do damage: with Strength 10, an impact of 10 leaves
        // Health unchanged.
        if (impact > Strength) //Если прочность "платформы" меньше полученной силы
        {
            Health -= impact; //Наносим урон
            // The ratio picks the colour: 40 of 100 HP sits 40% of the way from low to full. Lerp
            // clamps below zero once Health goes negative.
            _textStyle.normal.textColor = Color.Lerp(lowHPColor, fullHPColor, (float)Health / _fullHP);
        }
        // This is checked on every collision, even one that does no damage, so a platform starting
        // at 0 breaks on its first contact.
        if (Health <= 0) //Если здоровье = 0
        {            
            // The true argument includes inactive children as well as the root itself.
            foreach (Transform effectPart in particleSystemEffects.transform.GetComponentsInChildren<Transform>(true)) //Сделать активными все объекты эффекта разрушения.
            {
                effectPart.gameObject.SetActive(true);
            }

            if (ruins) //Если в ссылке на руины что-то есть... что-то - это объект, префаб... 
            {
                ruins.SetActive(true); //Если поставлены галочки активации у созданных объектов (работает с объектом из сцены, не из интерфейса)
            }
            Destroy(destroyableObject); //Destroy стола 
            Destroy(gameObject);//Destroy самого себя
        }
    }
    
    //-----------------------------------------------------------
    
	private void OnGUI() //OnGUI отображение ХП
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(TextPosition.transform.position); //Экранные координаты точки ХП
        // GUI coordinates grow downward while screen coordinates grow upward, so y is flipped.
        screenPos.y = Screen.height - screenPos.y; //Координаты точки ХП в пространстве экрана
        GUI.Label(new Rect(screenPos.x, screenPos.y, 0, 0), Health.ToString(), _textStyle);
    }
}
