using UnityEngine;
using System.Collections;

public class SpecialInventory : MonoBehaviour {

    public GameObject[] itens;

    public int indiceItem;

    public GameController gc;

    /// <summary>
    /// Turns on one random item for 10 seconds and starts the special countdown. If the same item
    /// is picked again early, the first timer turns it off.
    /// </summary>
    public void Acti()
    {

        Instantiate (gc.coinCollect, transform.position, Quaternion.identity);
        gc.StartSpecial();
        indiceItem = Random.Range(0, itens.Length);
        itens[indiceItem].SetActive(true);
        StartCoroutine(timeDisable(indiceItem));

    }

    IEnumerator timeDisable(int indice)
    {

        yield return new WaitForSeconds(10);
        itens[indice].SetActive(false);

    }

}
