/*
 * One board cell that reports its row and column to GameManager on trigger, and shows or hides its
 * inner sprite with animations.
 */
using UnityEngine;

public class CUBE : MonoBehaviour {

    public UISprite inner;

    private void OnTriggerEnter(Collider other)
    {
        // Row and column are single digits at name positions 5 and 6, so each must be 0 to 9.
        int row = int.Parse(gameObject.name.Substring(5,1));
        int col = int.Parse(gameObject.name.Substring(6,1));
    
        if (GameObject.Find("GameManager")) { 
            GameObject.Find("GameManager").GetComponent<GameManager>().checkEnableBlock(row,col);
        }
    }

    public void setNum(int num){

        inner.GetComponent<UISprite>().spriteName = Vars.filename + (num+1);
        inner.enabled = false;
    }

    public void show(int num){
        // Folds values above 8 like BLOCK does, keeping cell and piece sprites matched.
        if(num > 8){
            num -= 8;
        }
        inner.GetComponent<UISprite>().spriteName = Vars.filename + num;
        inner.enabled = true;
        animation.Play ("CUBE_IN");
    }

    public void hide(){
        inner.enabled = false;
    }

    public void setDelNum(int num){
        animation.Play ("CUBE_OUT");
    }
}
