using UnityEngine;

public class PromptConfig : ConfigBase
{
}
