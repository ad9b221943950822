/// <summary>
/// One growth guidance row; the type name, function name and description are stored as keys and
/// localized through Localization each time their properties are read.
/// </summary>
[System.Serializable]
public class Item_t_guidance_of_growth
{
    public uint f_TypeID; //类型ID
    public uint f_TypeEnum; //类型枚举
    public string f_TypeName_old; //类型名称
    public string f_TypeName => Localization.Get(f_TypeName_old);
    public string f_FunctionName_old; //功能名称
    public string f_FunctionName => Localization.Get(f_FunctionName_old);
    public string f_FunctionDescribe_old; //功能描述
    public string f_FunctionDescribe => Localization.Get(f_FunctionDescribe_old);
    public uint f_Level; //成长线显示等级
    public uint f_TraceID; //寻路ID
    public uint f_ShowInGuidance; //是否仅显示在成长指引
}
