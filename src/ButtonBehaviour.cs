/*
 * Binds a UI Button to one method, chosen by name from the EventMethods that subclasses supply.
 * The inspector dropdown lists those method names. Enabling the component, or changing the choice,
 * looks up the method, renames the object and its child label, and replaces the click listener
 * with one that invokes the method on this component through reflection. Awake and OnValidate
 * cache the Button and Text first, and disabling the component removes the listener.
 */
using System.Linq;
using System.Reflection;
using LorvaTor;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ButtonBehaviour : SerializedMonoBehaviour
{
    protected virtual MethodInfo[] EventMethods { get; }

    private Button m_Button;
    private Text m_Text;
    /// <summary>
    /// Holds the listener added last, so it can be removed before a new one is added; without this,
    /// every re-selection would stack another listener.
    /// </summary>
    private UnityAction m_PrevButtonEvent;

    [ValueDropdown("FunctionNames"), OnValueChanged(nameof(onButtonActionChanged), false)]
    public string FunctionName;

    private ValueDropdownList<string> FunctionNames
    {
        get
        {
            var functions = new ValueDropdownList<string>();

            EventMethods.ForEach(method =>
            {
                functions.Add(method.Name);
            });

            return functions;
        }
    }

    private void Awake()
    {
        OnValidate();
    }

    [Button("Simulate Click")]
    private void Click()
    {
        m_Button.onClick.InvokeSafe();
    }

    private void OnValidate()
    {
        if(m_Button == null)
            m_Button = GetComponent<Button>();

        if (m_Text == null)
            m_Text = GetComponentInChildren<Text>();
    }

    private void OnEnable()
    {
        onButtonActionChanged();
    }

    private void OnDisable()
    {
        removeClickListener();
    }

    private void removeClickListener()
    {
        if(m_PrevButtonEvent != null)
            m_Button.onClick.RemoveListener(m_PrevButtonEvent);
    }

    private void onButtonActionChanged()
    {
        // Returns null when FunctionName is empty or matches no method, which leads to the error
        // log below.
        MethodInfo method = EventMethods.FirstOrDefault(m => m.Name == FunctionName);
        if (method != null)
        {
            string funcName = method.Name;

            m_Text.text = funcName;
            name = funcName;

            removeClickListener();

            // Every argument is passed as null, so value-type parameters get their default value.
            m_PrevButtonEvent = () => method.Invoke(this, new object[method.GetParameters().Length]);
            m_Button.onClick.AddListener(m_PrevButtonEvent);
        }
        else
        {
            Debug.LogErrorFormat("ButtonBehaviour not set on GameObject: {0}", name);
        }
    }
}
