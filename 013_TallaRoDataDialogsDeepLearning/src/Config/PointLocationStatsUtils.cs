/*
 * Matches predicted points to ground-truth points for detection statistics, judged by Euclidean
 * distance. The constructor builds the distance thresholds that GetThresholdRange hands to the
 * base class. FindMatches pairs each prediction, in list order, with the first free ground-truth
 * point of the same class within maxDistance. It stores the distance matrix and the per-row order
 * in cachedObject so later calls with other thresholds can reuse them.
 */
using BravaRex;
using Common;
using Google.Protobuf;
using NetMQ;
using NetMQ.Sockets;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Windows.Forms;
using System.Xml.Serialization;
using TallaRo.Data.Dialogs.DeepLearning.Config;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
  public class PointLocationStatsUtils : ObjectDetectionStatsUtils<LocationObject>
  {
    private readonly double featureSize;
    private readonly List<double> thresholdRange;

    public PointLocationStatsUtils(List<string> classNames, double featureSize, int downsampling) : base(classNames)
    {
      this.featureSize = featureSize;
      thresholdRange = new List<double>();

      var featureSizeAfterDownsampling = Math.Pow(2, downsampling);
      // Thresholds step down from half the feature size in 0.05 steps and stop below
      // 2^downsampling; featureSize 30 with downsampling 3 (limit 8) gives about 15, 13.5, 12,
      // 10.5, 9.
      for (double mult = 0.5; mult > 0; mult -= 0.05)
      {
        var threshold = featureSize * mult;
        if (threshold < featureSizeAfterDownsampling)
          break;

        thresholdRange.Add(threshold);
      }

      // If even half the feature size is under the limit (featureSize 10, downsampling 3 gives 5 <
      // 8), that single value is used.
      if (thresholdRange.Count == 0)
        thresholdRange.Add(featureSize * 0.5);
    }

    protected override IEnumerable<double> GetThresholdRange()
    {
      return thresholdRange;
    }

    protected override List<int> FindMatches(List<LocationObject> gtObjects, List<LocationObject> predObjects, double maxDistance, ImageObjects imageObjects, ref object cachedObject)
    {
      List<Point> gtPoints = gtObjects.Select((LocationObject o) => new Point(o.Point.X, o.Point.Y)).ToList();
      List<Point> predPoints = predObjects.Select((LocationObject o) => new Point(o.Point.X, o.Point.Y)).ToList();
      double[][] distanceMatrix;
      int[][] orders;
      // The cache is reused on later calls without checking it, so callers must pass the same
      // prediction and ground-truth lists with the same cachedObject.
      if (cachedObject == null)
      {
        distanceMatrix = CalculateDistanceMatrix(predPoints, gtPoints);
        orders = new int[predObjects.Count][];
        for (int i = 0; i < predObjects.Count; i++)
        {
          orders[i] = ArgSort(distanceMatrix[i]).ToArray();
        }
        cachedObject = new DistancesObjects
        {
          DistanceMatrix = distanceMatrix,
          Orders = orders
        };
      }
      else
      {
        DistancesObjects distancesObjects = (DistancesObjects)cachedObject;
        distanceMatrix = distancesObjects.DistanceMatrix;
        orders = distancesObjects.Orders;
      }
      List<int> predMatches = Enumerable.ToList(Enumerable.Repeat(-1, predObjects.Count));
      List<int> gtMatches = Enumerable.ToList(Enumerable.Repeat(-1, gtObjects.Count));
      for (int j = 0; j < predObjects.Count; j++)
      {
        LocationObject predObject = predObjects[j];
        double[] distances = distanceMatrix[j];
        int[] order = orders[j];
        // Ground-truth indices are visited in the order ArgSort gives for this prediction's row,
        // and already matched ones are skipped.
        foreach (int gtIndex in order)
        {
          if (gtMatches[gtIndex] <= -1)
          {
            // Once a free ground-truth point lies beyond maxDistance, the search for this
            // prediction ends unmatched.
            if (distances[gtIndex] > maxDistance)
              break;

            // A closer free point of another class is passed over. For example, a class-A
            // prediction at (0,0) with a class-B point at (3,0) and a class-A point at (5,0) and
            // maxDistance 6 matches index 1.
            if (predObject.Class.Key == gtObjects[gtIndex].Class.Key)
            {
              predMatches[j] = gtIndex;
              gtMatches[gtIndex] = j;
              break;
            }
          }
        }
      }
      // For each prediction this holds the matched ground-truth index, or -1.
      return predMatches;
    }

    public class DistancesObjects
    {
      public double[][] DistanceMatrix;
      public int[][] Orders;
    }

    /// <summary>
    /// Rows follow points1 and columns points2; FindMatches passes predictions first, so the matrix
    /// is indexed [prediction][ground truth].
    /// </summary>
    protected double[][] CalculateDistanceMatrix(List<Point> points1, List<Point> points2)
    {
      double[][] array = new double[points1.Count][];
      for (int i = 0; i < points1.Count; i++)
      {
        array[i] = new double[points2.Count];
        for (int j = 0; j < points2.Count; j++)
        {
          array[i][j] = CalculateEuclideanDistance2D(points1[i], points2[j]);
        }
      }
      return array;
    }

    protected double CalculateEuclideanDistance2D(Point point1, Point point2)
    {
      // For (0,0) and (3,4) this gives sqrt(9 + 16) = 5.
      return Math.Sqrt(Math.Pow(point1.X - point2.X, 2.0) + Math.Pow(point1.Y - point2.Y, 2.0));
    }
  }

}
