/*
 * Creates a debug panel from a Resources prefab and adds buttons by cloning a template item into a
 * button group. ShowNorvarioDebugPanel must run first, because AddBtn works through the static
 * self it sets. The btns dictionary exists only after Start has run, so SetInitAction lets a
 * caller queue its AddBtn calls to run inside Start, right after the dictionary is created.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EVVANOR
{
    //代码添加调试按钮UI
    public class NorvarioDebugPanel : MonoBehaviour
    {
        static NorvarioDebugPanel self;
        Transform m_BtnParent;
        Transform m_BtnItem;
        System.Action m_initAction;

        Dictionary<string, Transform> btns;


        protected static NorvarioDebugPanel ShowNorvarioDebugPanel()
        {
            // self is overwritten each time, so AddBtn always targets the most recently created
            // panel.
            self = Instantiate(Resources.Load<GameObject>("NorvarioDebugPanel")).AddComponent<NorvarioDebugPanel>();
            self.m_BtnItem = self.transform.Find("DebugPanel/BtnItem");
            self.m_BtnParent = self.transform.Find("DebugPanel/BtnGroup");
            self.transform.Find("DebugPanel/Btn_Close").GetComponent<Button>().onClick.AddListener(self.Btn_Close);

            return self;
        }


        void Start()
        {
            btns = new Dictionary<string, Transform>();
            m_initAction?.Invoke();


        }

        /// <summary>
        /// 添加需要在启动时的添加的按钮
        /// </summary>
        /// <param name="initAction"></param>
        public void SetInitAction(System.Action initAction)
        {
            m_initAction = initAction;
        }

        public void Btn_Close()
        {
            Destroy(this.gameObject);
        }
        protected static void AddBtn(string btnName, System.Action clickAction)
        {
            var go = Instantiate(self.m_BtnItem, self.m_BtnParent);
            if (string.IsNullOrEmpty(btnName))
            {
                // Unnamed buttons are keyed by the current count, e.g. the third button added gets
                // "2"; a repeated key makes Add throw after the clone already exists.
                self.btns.Add(self.btns.Count.ToString(), go);
            }
            else
            {
                self.btns.Add(btnName, go);
            }
            go.GetComponentInChildren<Text>().text = btnName;
            go.GetComponent<Button>().onClick.AddListener(() => { clickAction?.Invoke(); });
            go.gameObject.SetActive(true);
        }

    }
}
