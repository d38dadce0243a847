using System;

namespace Easing
{
    /// <summary>
    /// TYPE の曲線で開始値から終了値までを補間する
    /// </summary>
    public class Easing
    {
        /// <summary>
        /// 経過時間 t における値。t が 0 で min、totaltime 以降は max になる
        /// </summary>
        /// <param name="t">経過時間</param>
        /// <param name="totaltime">全体の時間</param>
        /// <param name="max">終了値</param>
        /// <param name="min">開始値</param>
        /// <param name="type">曲線の種類</param>
        public double calcEasing(double t, double totaltime, double max, double min, TYPE type)
        {
            double x = totaltime <= 0 ? 1 : Math.Max(0, Math.Min(1, t / totaltime));
            return min + (max - min) * Rate(x, type);
        }

        /// <summary>
        /// 0 から 1 の進み具合を曲線に通す。TYPE は IN, OUT, IN_OUT の三つ組で並んでいる
        /// </summary>
        double Rate(double x, TYPE type)
        {
            if (type == TYPE.LINEAR)
            {
                return x;
            }
            int curve = (int)type / 3;
            switch ((int)type % 3)
            {
                case 0:
                    return In(curve, x);
                case 1:
                    return 1 - In(curve, 1 - x);
                default:
                    return x < 0.5 ? In(curve, 2 * x) / 2 : 1 - In(curve, 2 - 2 * x) / 2;
            }
        }

        /// <summary>
        /// 各曲線の IN（加速していく）形
        /// </summary>
        double In(int curve, double x)
        {
            switch (curve)
            {
                case 0: return x * x;
                case 1: return x * x * x;
                case 2: return x * x * x * x;
                case 3: return x * x * x * x * x;
                case 4: return 1 - Math.Cos(x * Math.PI / 2);
                case 5: return x == 0 ? 0 : Math.Pow(2, 10 * x - 10);
                case 6: return 1 - Math.Sqrt(1 - x * x);
                default: return 1 - Bounce(1 - x);
            }
        }

        /// <summary>
        /// 終わりで弾む曲線（OUT_BOUNCE）
        /// </summary>
        double Bounce(double x)
        {
            const double n = 7.5625;
            const double d = 2.75;
            if (x < 1 / d) return n * x * x;
            if (x < 2 / d) return n * (x -= 1.5 / d) * x + 0.75;
            if (x < 2.5 / d) return n * (x -= 2.25 / d) * x + 0.9375;
            return n * (x -= 2.625 / d) * x + 0.984375;
        }
    }
}
