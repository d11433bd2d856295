/*
 * Attribute that attaches a single classifier name to an interface; it cannot be repeated on one
 * interface and is not inherited by derived interfaces, and Name returns the constructor argument
 * unchanged.
 */
using System;

using CommonComponents.ThesAccess;

namespace GARVANEX.ThesAccess
{
  /// <summary>
  /// Пользовательский атрибут ClassifierNameAttribute
  /// </summary>
  [AttributeUsage(AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
  public sealed class ClassifierNameAttribute : Attribute
  {
    private string _name;

    /// <summary>
    /// Конструктор
    /// </summary>
    public ClassifierNameAttribute(string name)
    {
      _name = name;
    }

    /// <summary>
    /// Property for Name
    /// </summary>
    public string Name
    {
      get { return _name; }
    }
  }
}
