/*
 * Draws a two-pixel horizontal rule made of a dark gray line above a white line, each a one-pixel
 * panel docked to the top.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class SeparatorLine : UserControl
{
    private IContainer components;
    private Panel darkLine;
    private Panel lightLine;

    public SeparatorLine()
    {
        InitializeComponent();
        darkLine.Height = 1;
        lightLine.Height = 1;
        darkLine.BackColor = Color.DarkGray;
        lightLine.BackColor = Color.White;
        // Two pixels fit exactly the two one-pixel lines.
        base.Height = 2;
        base.TabStop = false;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        darkLine = new Panel();
        lightLine = new Panel();
        base.SuspendLayout();
        darkLine.Dock = DockStyle.Top;
        darkLine.Location = new Point(0, 0);
        darkLine.Name = StringTable.GetString(23797264);
        darkLine.Size = new Size(150, 8);
        darkLine.TabIndex = 0;
        lightLine.Dock = DockStyle.Top;
        lightLine.Location = new Point(0, 8);
        lightLine.Name = StringTable.GetString(23797253);
        lightLine.Size = new Size(150, 8);
        lightLine.TabIndex = 1;
        base.AutoScaleDimensions = new SizeF(6f, 12f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.Controls.Add(lightLine);
        base.Controls.Add(darkLine);
        base.Name = StringTable.GetString(23797370);
        base.Resize += new EventHandler(HandleResize);
        base.ResumeLayout(false);
    }

    private void HandleResize(object sender, EventArgs e)
    {
        // Forces the height back to 2 on every resize, so only the width can change.
        base.Height = 2;
    }
}
