/*
 * Shows a counter on the attached GUIText: when Counter equals 1000, Update drops it to 999,
 * writes it to the label and logs it.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class NewBehaviourScript : MonoBehaviour
{
    public int Counter;
    public int a;
    public string text;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Counter == 1000)
        {
            Counter--;
            guiText.text = Counter.ToString();
            guiText.text = RuntimeServices.op_Addition("Counter is  :", Counter);
            print(Counter);
        }
    }

    public virtual void Main()
    {
        Counter = 1000;
    }
}
