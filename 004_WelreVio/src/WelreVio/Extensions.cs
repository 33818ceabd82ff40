using System;
using ZENLEVIO.Common;

namespace WelreVio
{
  public static class UserLevelExtensions
  {
    public static string ToTranslatedString(this UserLevel level)
    {
      switch (level)
      {
        case UserLevel.Basic:
          return Translator.Tr("Basic");
        case UserLevel.Advanced:
          return Translator.Tr("Advanced");
        case UserLevel.Expert:
          return Translator.Tr("Expert");
        default:
          return level.ToString();
      }
    }

    public static string ToTranslatedStringFull(this UserLevel level)
    {

      switch (level)
      {
        case UserLevel.Basic:
          return ToTranslatedString(level);
        case UserLevel.Advanced:
          return ToTranslatedString(level);
        case UserLevel.Expert:
          return Translator.Tr("Expert") + " / " + Translator.Tr("Scientific");
        default:
          return level.ToString();
      }
    }

    public static string GetTranslatedDescription(this UserLevel level, bool wrapTheDescription = false)
    {
      string tx;
      switch (level)
      {
        case UserLevel.Basic:
          tx = Translator.Tr("Designed for production engineers who want to quickly build simple machine vision projects without devoting much time to learning the full capabilities of the software.");
          break;
        case UserLevel.Advanced:
          tx = Translator.Tr("Designed for professional machine vision engineers, who also implement challenging and complex projects.");
          break;
        case UserLevel.Expert:
          tx = Translator.Tr("Gives access to experimental and scientific filters, which are not recommended for typical machine vision applications, but might be useful for research purposes.");
          break;
        default:
          return string.Empty;
      }

      if (wrapTheDescription && !string.IsNullOrEmpty(tx))
      {
        int middle = tx.Length / 2;
        int wrapPos = tx.IndexOf(' ', middle);
        if (wrapPos >= 0)
        {
          var firstPart = tx.Substring(0, wrapPos);
          var secondPart = tx.Substring(wrapPos + 1);
          tx = firstPart + Environment.NewLine + secondPart;
        }
      }

      return tx;
    }
  }

  public static class ProgramVisualizationModeExtensions
  {
    public static string ToTranslatedString(this ProgramVisualizationMode mode)
    {
      switch (mode)
      {
        case ProgramVisualizationMode.DisableVisualization:
          return Translator.Tr("Disable Visualization");
        case ProgramVisualizationMode.UpdateAfterEachFilter:
          return Translator.Tr("Update After Each Filter");
        case ProgramVisualizationMode.UpdateOnceAnIteration:
          return Translator.Tr("Update Once an Iteration");
        default:
          throw new ApplicationException("No such value of ProgramVisualizationMode");
      }
    }
  }
}
