using UnityEngine;

// выделение отдельного меша из скелетного (в скинмир) - узнаем массив имен костей
public class Calculate : MonoBehaviour
{
    public SkinnedMeshRenderer rend; // скелетный меш (без объекта), из которого будем выделять костяк
    public int numBones;  //кол-во костей
    public string[] nameBones;  // имена костей  

    public bool saveBone = false; // поменять местами первые две кости

    private void Start()
    {
        this.numBones = this.rend.bones.Length;   // получаем кол-во костей
        this.nameBones = new string[this.numBones];
        // The bones are copied before any reordering.
        Transform[] saveTempArray = new Transform[this.numBones];
        Transform[] boneTempArray = new Transform[this.numBones];

        // записываем имена костей в массив и запоминаем кости
        for (int i = 0; i < this.numBones; i++)
        {
            this.nameBones[i] = this.rend.bones[i].name;
            saveTempArray[i] = this.rend.bones[i];
        }

        if (saveBone)
        {
            //меняем между собой 0 и 1 кости
            saveTempArray.CopyTo(boneTempArray, 0);
            boneTempArray[0] = saveTempArray[1];
            boneTempArray[1] = saveTempArray[0];

            // The bones must be assigned as a whole array for the change to reach the renderer.
            this.rend.bones = boneTempArray;

            //перестраиваем нормаль
            Mesh rendMesh = this.rend.sharedMesh;
            // sharedMesh is shared, so every renderer using this mesh sees the recalculated
            // normals.
            rendMesh.RecalculateNormals();
        }
        
        // чекаем имена костей в массиве
        for (int i = 0; i < this.numBones; i++)
        {
            this.nameBones[i] = this.rend.bones[i].name;
        }    

    }    
    void Update()
    {
        
    }
}
