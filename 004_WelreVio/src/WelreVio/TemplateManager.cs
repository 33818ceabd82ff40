using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;

namespace WelreVio
{
  public static class TemplateManager
  {
    public class VariableArguments : Dictionary<string, object>
    {
    }

    private static Regex splitter =
      new Regex(@"\<!-- PART (?<name>\S+) --\>\s*", RegexOptions.Compiled);

    public class Template
    {
      public string Name { get; internal set; }
      public string Code { get; internal set; }

      public string Render(object o)
      {
        Type t = o.GetType();
        string result = Code;

        var props = t.GetProperties();
        foreach (var prop in props)
        {
          var propValue = prop.GetValue(o, null);
          var varArgs = propValue as VariableArguments;
          if (varArgs != null)
          {
            foreach (var arg in varArgs)
            {
              result = result.Replace("{{" + arg.Key + "}}", arg.Value?.ToString() ?? "");
            }
          }
          else
          {
            result = result.Replace("{{" + prop.Name + "}}", propValue?.ToString() ?? "");
          }
        }

        return result;
      }

      public string Render(string name, object value)
      {
        return Code.Replace("{{" + name + "}}", value.ToString());
      }

      public string Render()
      {
        return Code;
      }
    }

    public class Templates : Dictionary<string, Template>
    {
      public string Render(string name, object o)
      {
        return this[name].Render(o);
      }

      public string Render(string name, string parameter, object o)
      {
        return this[name].Render(parameter, o);
      }
    }

    public static Templates LoadFromString(string text)
    {
      var result = new Templates();

      if (string.IsNullOrEmpty(text))
      {
        return result;
      }

      string[] parts = splitter.Split(text);
      if (!string.IsNullOrEmpty(parts[0]))
      {
        throw new Exception("First part does not have name.");
      }

      for (int i = 1; i < parts.Length; i += 2)
      {
        Template t = new Template();
        t.Name = parts[i];
        t.Code = parts[i + 1].TrimEnd();
        result.Add(t.Name, t);
      }

      return result;
    }
  }
}
