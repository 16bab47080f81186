using UnityEngine;
using UnityEngine.SceneManagement;

public class StartFight : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void LoadFightScene()
	{
        // The foe is chosen by the name of this trigger's parent object, which must be a key in
        // Foe.foes.
        Cursor.foe = Foe.foes[transform.parent.name];
        SceneChanger.Fight();
    }

	private void OnTriggerStay2D(Collider2D collision)
	{
        // GetKey is checked on every stay event while a hero with Movements is inside the trigger.
        if(collision.gameObject.GetComponent<Movements>() != null && Input.GetKey(Controls.validate))
		{
            LoadFightScene();
		}
	}
}
