/*
 * Steps the Text tagged Subtitle through the lines in dic, one every 2.5 seconds of accumulated
 * frame time, then repeats.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SubtitleManager : MonoBehaviour
{
    Text subTitle;

    int index = 0;
    Dictionary<int, string> dic = new Dictionary<int, string>();

    float prolog = 2.5f;
    float delta = 0;

    void Start()
    {
        subTitle = GameObject.FindWithTag("Subtitle").GetComponent<Text>();

        dic.Add(0, " ");
        dic.Add(1, "반갑습니다. 체험자님\n본 체험은 장애체험입니다.");
        dic.Add(2, "체험을 시작하기에 앞서\n 몇가지 주의사항을 설명드리겠습니다.");
        dic.Add(3, "첫째 본 프로그램 이용 중\n 가벼운 어지러움, 현기증이 일어날 수 있습니다.");
        dic.Add(4, "둘째 어지러움과 현기증이 심하게 나타난다면\n 즉시 사용을 종료하고 휴식을 취해주시기 바랍니다.");

        dic.Add(5, "게임을 시작하지");
    }


    void Update()
    {
        delta += Time.deltaTime;
        if (delta >= prolog)
        {
            delta = 0;
            index++;
            // After key 5 the index drops to 0 without setting text. Entry 0 is never shown, and
            // key 5 stays up one extra interval before key 1.
            if (index >= 6)
            {
                index = 0;
            }
            else
            {
                subTitle.text = dic[index];
            }
        }
    }
}
