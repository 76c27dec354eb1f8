using UnityEngine;
using System.Collections;

public class SpecialInventory : MonoBehaviour {

    public GameObject[] itens;

    public int indiceItem;

    public GameController gc;

    /// <summary>
    /// Turns on one random item for 10 seconds and starts the special countdown. If it fires again
    /// early, the first timer can turn off the newer item.
    /// </summary>
    public void Acti()
    {

        Instantiate (gc.coinCollect, transform.position, Quaternion.identity);
        gc.StartSpecial();
        indiceItem = Random.Range(0, itens.Length);
        itens[indiceItem].SetActive(true);
        StartCoroutine(timeDisable());

    }

    IEnumerator timeDisable()
    {

        yield return new WaitForSeconds(10);
        itens[indiceItem].SetActive(false);

    }

}
