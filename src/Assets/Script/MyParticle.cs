/*
 * Drifts a semi-transparent tk2d sprite inside a small box. Start picks a random level name from
 * StaticValue.ClassLevel and takes a random sprite from that name's collection prefab. It also
 * sets a random size, position and velocity. Update then moves the sprite each frame and reverses
 * an axis at the box edges.
 */
using UnityEngine;

public class MyParticle : MonoBehaviour
{
    public int randomNumber = 12;
    public float speed = 0.02f;
    public float alpha = 0.2f;
    public float lifeTime = 3f;
    private float locXMin = -0.5f;
    private float locXMax = 0.5f;
    private float locYMin = -1f;
    private float locYMax = 1f;
    private GameObject preImage;
    private Vector3 moveV;
    private int id = 0;
    void Start()
    {
        // Random.Range with ints excludes the top value, so loc is 0..11.
        string levelName = GetRandomCol(Random.Range(0, 12));
        Color co = GetComponent<tk2dSprite>().color;
        co.a = alpha;
        Debug.Log(levelName + "  " + co.a);
        GetComponent<tk2dSprite>().color = co;
        preImage = (GameObject)Resources.Load("PreAniLevel/Collection/"+levelName);
        Debug.Log((preImage.GetComponent<tk2dSprite>().collection).name);
        GetComponent<tk2dSprite>().SwitchCollectionAndSprite(preImage.GetComponent<tk2dSprite>().collection, Random.Range(1,12));
        
        float size = Random.Range(1.5f, 2f);
        transform.localScale = new Vector3(size, size,1);
        transform.position = new Vector3(Random.Range(locXMin, locXMax), Random.Range(locYMin, locYMax), 0);
        if (!levelName.Equals("girlzzz_yq"))
            transform.Rotate(new Vector3(0, 0, -90));
        // Each axis gets a speed of 1 to 3 with a random sign, since -1 raised to 0 or 1 gives ±1.
        moveV =new Vector3( Mathf.Pow(-1,Random.Range(0,2)) *Random.Range(1.0f, 3.0f),Mathf.Pow(-1, Random.Range(0, 2)) * Random.Range(1.0f, 3.0f),0 );
        
    }
    void Update()
    {
        Move();
    }
    void Move()
    {
        // A component flips only when the sprite is outside the box and still heading outward, so
        // it cannot flip again on the way back. x is checked before y, so at a corner only one
        // axis flips per frame.
        if ((transform.position.x < locXMin && moveV.x < 0) || (transform.position.x > locXMax && moveV.x > 0))
        {
            moveV.x = -moveV.x;
        }
        else if ((transform.position.y > locYMax && moveV.y > 0) || (transform.position.y < locYMin && moveV.y < 0))
        {
            moveV.y = -moveV.y;
        }
        transform.Translate(moveV * Time.deltaTime * speed, Space.World);
  
    }

    /// <summary>
    /// Counts non-empty entries row by row, stopping each row at its first empty entry, and returns
    /// the entry numbered loc, or an empty string if there are fewer. id is a field, so the count
    /// starts at 0 only on the first call.
    /// </summary>
    string GetRandomCol(int loc)
    {
        for (int i = 0; i < StaticValue.ClassLevel.GetLength(0); i++)
        {
            for (int j = 0; j < StaticValue.ClassLevel.GetLength(1); j++)
            {
                if (StaticValue.ClassLevel[i, j] == string.Empty)
                {
                    break;
                }
                if (id == loc)
                {
                   return StaticValue.ClassLevel[i, j];
                }
                id++;
            }
        }
        return string.Empty;
    }
}
