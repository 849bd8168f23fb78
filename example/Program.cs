/*
 * Builds a SoftInfo from the command-line arguments, writes it to the data file with save, then
 * reads it back with inputfile and prints the restored text, path and icon size.
 */
using System;
using System.Drawing;

namespace Example
{
    class Program
    {
        //用法: Example <数据文件> <文本> <程序路径> <图标图片>
        static void Main(string[] args)
        {
            Serialization.Serialization.SoftInfo soft = new Serialization.Serialization.SoftInfo();
            soft.Text = args[1];
            soft.SoftPath = args[2];
            // args must hold the four entries from the usage line; with fewer, the indexing throws
            // IndexOutOfRangeException.
            soft.SoftIco = Image.FromFile(args[3]);

            //存
            Serialization.Serialization.save(args[0], soft);

            //取
            Serialization.Serialization.SoftInfo back = (Serialization.Serialization.SoftInfo)Serialization.Serialization.inputfile(args[0]);
            Console.WriteLine(back.Text);
            Console.WriteLine(back.SoftPath);
            // Prints the icon size as width x height, for example 32x32.
            Console.WriteLine(back.SoftIco.Width + "x" + back.SoftIco.Height);
        }
    }
}
