/*
 * Lets enum fields carry a display text through EnumDescriptionAttribute, which
 * EnumHelper.GetDescription reads back by reflection, falling back to the member name when the
 * field has no attribute.
 */
using System;
using System.Reflection;
/// <summary>
/// 枚举类型描述属性
/// </summary>
/// 
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
public sealed class EnumDescriptionAttribute : Attribute
{
private string description;
/// <summary>
/// 描述
/// </summary>
public string Description
{
get { return this.description; }
}
public EnumDescriptionAttribute(string description)
{
this.description = description;
}
}

/// <summary>
/// 枚举助手类
/// </summary>
public static class EnumHelper
{
/// <summary>
/// 获取枚举表达式
/// </summary>
/// <param name="value">枚举值</param>
/// <returns>枚举表达式</returns>
public static string GetDescription(Enum value)
{
if (value == null)
{
throw new ArgumentException("value");
}
string description = value.ToString();
// The field is looked up by the name ToString returns, so value must be a single declared member;
// a combined flags value or an undefined number names no field.
FieldInfo fieldInfo = value.GetType().GetField(description);
EnumDescriptionAttribute[] attributes = (EnumDescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(EnumDescriptionAttribute), false);
if (attributes != null && attributes.Length > 0)
{
description = attributes[0].Description;
}
return description;
}
}
