/*
 * A carousel that moves by itself: each change of Interval starts a timer that moves Position
 * forward one item and wraps back to the first after the last.
 */
using System;
using Xamarin.Forms;

namespace App2
{
    /// <summary>
    /// 自动轮播的 CarouselView：每隔 Interval 秒翻到下一项，最后一项之后回到第一项
    /// </summary>
    public class XamlCarouselView : CarouselView
    {
        public static readonly BindableProperty IntervalProperty = BindableProperty.Create(nameof(Interval), typeof(int), typeof(XamlCarouselView), 0,
            propertyChanged: (bindable, oldValue, newValue) => ((XamlCarouselView)bindable).StartTimer((int)newValue));

        /// <summary>
        /// 轮播间隔（秒）
        /// </summary>
        public int Interval
        {
            get => (int)GetValue(IntervalProperty);
            set => SetValue(IntervalProperty, value);
        }

        void StartTimer(int interval)
        {
            // A value of zero or less starts no timer. The timer already running still stops at
            // its next tick, because Interval no longer equals the value that timer captured.
            if (interval <= 0)
                return;
            Device.StartTimer(TimeSpan.FromSeconds(interval), () =>
            {
                var count = 0;
                foreach (var item in ItemsSource ?? new object[0])
                    count++;
                // Items are counted again on each tick, so a changed ItemsSource is picked up;
                // null or empty leaves Position alone. With three items, Position 2 becomes
                // (2+1)%3 = 0.
                if (count > 0)
                    Position = (Position + 1) % count;
                return Interval == interval;
            });
        }
    }
}
