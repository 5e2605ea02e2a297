/*
 * Copies the collider and rendering settings set on a prefab into its Animal component during
 * Awake. It adds Animal and InfraredManager when the object lacks them. Awake runs when an active
 * prefab is instantiated, so these values are in place by the time AnimalFactroy reads the Animal
 * component.
 */
using UnityEngine;

//动物加载类
public class AnimalLoad : MonoBehaviour
{

    public Renderer BodyRender;                     //动物的身体模型的 Renderer
    public Collider[] AntlerColliderArray;          //鹿的角模型的 Collider
    public Transform HeadTransform;                 //鹿的头部模型
    public float mRadius;                           //鹿的 Collider 中的球形的半径
    public float mHalfHeight;                       //鹿的 Collider 中的 Capsule 的半个长度
    public float mWidthHeight;                      //鹿的 Collider 的高度


    private void Awake()
    {
        //找到动物类 Animal 组件
        Animal animal = (Animal)base.GetComponent(typeof(Animal));
        if (animal == null)
        {
            animal = (Animal)base.gameObject.AddComponent(typeof(Animal));
        }
        animal.BodyRender = BodyRender;
        animal.antlerColliderArray = AntlerColliderArray;

        animal.HeadTransform = HeadTransform;
        // The fields are passed as they stand: mRadius goes to EmptyRadius, mHalfHeight to Height
        // and mWidthHeight to Radius.
        animal.EmptyRadius = mRadius;
        animal.Height = mHalfHeight;
        animal.Radius = mWidthHeight;

        //看到的时候会变色
        InfraredManager infraredManager = (InfraredManager)base.GetComponent(typeof(InfraredManager));
        if (infraredManager == null)
        {
            infraredManager = (InfraredManager)base.gameObject.AddComponent(typeof(InfraredManager));
        }
        // Infrared is set to shared mode with the animal shader type.
        infraredManager.IsShare = true;
        infraredManager.mCurrentShader = InfraredManager.ShaderType.AnimalShader;
    }

    private void Start()
    {
    }
    
}
