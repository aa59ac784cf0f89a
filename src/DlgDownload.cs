/*
 * Downloads one URL to a file while blocking its caller. DownloadFile resets the shared static
 * result, optionally posts form fields, and starts an asynchronous request. ResponseCallback opens
 * the save file and starts reading, and ReadCallback writes each chunk of up to 4096 bytes and
 * rearms until the stream ends. Meanwhile DownloadFile pumps window messages until the result
 * leaves 0, so the cancel button and the animating timer keep responding.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace EvvaNex
{
	public class DlgDownload : Form
	{
		/// <summary>
		/// 0 while waiting, 1 after the last byte is written, 2 when cancelled, 3 when the request
		/// or the transfer failed. These fields are static, so only one download can run at a time.
		/// </summary>
		private static int m_recieveResult;

		private static MemoryStream m_requestData;

		private static string m_strSavePath;

		private static FileStream m_fileStream;

		private static BinaryWriter m_binaryWriter;

		private static byte[] m_buffer;

		private Button BT_CANCEL;

		private ProgressBar PB_DOWNLOAD;

		private Label label1;

		private global::System.Windows.Forms.Timer TM_TIMER;

		private global::System.ComponentModel.IContainer components;

		public DlgDownload()
		{
			InitializeComponent();
		}

		private static void ResponseCallback(IAsyncResult asyncResult)
		{
			try
			{
				Stream responseStream = ((HttpWebRequest)asyncResult.AsyncState).EndGetResponse(asyncResult).GetResponseStream();
				m_fileStream = new FileStream(m_strSavePath, FileMode.Create);
				m_binaryWriter = new BinaryWriter(m_fileStream);
				m_buffer = new byte[4096];
				// The response stream travels as the async state so ReadCallback can end each read
				// and close it, while the buffer and writer are shared through the static fields.
				responseStream.BeginRead(m_buffer, 0, m_buffer.Length, ReadCallback, responseStream);
			}
			catch (SystemException)
			{
				m_recieveResult = 3;
			}
		}

		/// <summary>
		/// Rearms itself until EndRead returns 0 or the download is cancelled, then closes the
		/// response and the file. The result becomes 1 only after the writer is closed, so a true
		/// return means the file is complete.
		/// </summary>
		private static void ReadCallback(IAsyncResult asyncResult)
		{
			Stream stream = (Stream)asyncResult.AsyncState;
			try
			{
				int bytesRead = stream.EndRead(asyncResult);
				// Cancellation is seen only here, between chunks: once the result is 2, the chunk
				// just read is not written, the loop ends, and the 2 is left in place.
				if (bytesRead > 0 && m_recieveResult != 2)
				{
					m_binaryWriter.Write(m_buffer, 0, bytesRead);
					stream.BeginRead(m_buffer, 0, m_buffer.Length, ReadCallback, stream);
					return;
				}
				stream.Close();
				m_binaryWriter.Close();
				if (m_recieveResult != 2)
				{
					m_recieveResult = 1;
				}
			}
			catch (SystemException)
			{
				stream.Close();
				m_binaryWriter.Close();
				m_recieveResult = 3;
			}
		}

		public bool DownloadFile(string strUrl, string strSavePath, string strCommandArg)
		{
			m_recieveResult = 0;
			m_strSavePath = strSavePath;
			try
			{
				HttpWebRequest request = WebRequest.Create(strUrl) as HttpWebRequest;
				// An empty argument sends a plain request with no body; any other argument makes a
				// form POST whose UTF-8 body is the common fields, an ampersand, then the
				// argument.
				if (strCommandArg != "")
				{
					request.Method = "POST";
					request.ContentType = "application/x-www-form-urlencoded";
					byte[] bytes = new UTF8Encoding().GetBytes(Module1.GetCommonFields() + "&" + strCommandArg);
					request.ContentLength = bytes.Length;
					Stream requestStream = request.GetRequestStream();
					requestStream.Write(bytes, 0, bytes.Length);
					requestStream.Close();
				}
				request.BeginGetResponse(new AsyncCallback(ResponseCallback), request);
			}
			catch (SystemException)
			{
				m_recieveResult = 3;
				Close();
				return false;
			}
			// ResponseCallback may already have set 3 by the time control returns here, in which
			// case the loop is skipped.
			if (m_recieveResult == 0)
			{
				do
				{
					global::System.Windows.Forms.Application.DoEvents();
				}
				while (m_recieveResult == 0);
			}
			Close();
			return m_recieveResult == 1;
		}

		private void DisposeComponents()
		{
			if (components != null)
			{
				components.Dispose();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		private void InitializeComponent()
		{
			components = new global::System.ComponentModel.Container();
			BT_CANCEL = new global::System.Windows.Forms.Button();
			PB_DOWNLOAD = new global::System.Windows.Forms.ProgressBar();
			label1 = new global::System.Windows.Forms.Label();
			TM_TIMER = new global::System.Windows.Forms.Timer(components);
			SuspendLayout();
			BT_CANCEL.Location = new Point(154, 100);
			BT_CANCEL.Margin = new Padding(4, 4, 4, 4);
			BT_CANCEL.Name = "BT_CANCEL";
			BT_CANCEL.Size = new Size(105, 35);
			BT_CANCEL.TabIndex = 0;
			BT_CANCEL.Text = "中止";
			BT_CANCEL.UseVisualStyleBackColor = true;
			BT_CANCEL.UseWaitCursor = true;
			BT_CANCEL.Click += new EventHandler(BT_CANCEL_Click);
			PB_DOWNLOAD.Location = new Point(17, 56);
			PB_DOWNLOAD.Margin = new Padding(4, 4, 4, 4);
			PB_DOWNLOAD.Name = "PB_DOWNLOAD";
			PB_DOWNLOAD.Size = new Size(380, 31);
			PB_DOWNLOAD.TabIndex = 1;
			PB_DOWNLOAD.UseWaitCursor = true;
			label1.AutoSize = true;
			label1.Font = new Font("MS UI Gothic", 11.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
			label1.Location = new Point(13, 24);
			label1.Margin = new Padding(4, 0, 4, 0);
			label1.Name = "label1";
			label1.Size = new Size(288, 15);
			label1.TabIndex = 2;
			label1.Text = "ダウンロードを行っています･･･少々お待ちください";
			label1.UseWaitCursor = true;
			TM_TIMER.Interval = 200;
			TM_TIMER.Tick += new EventHandler(TM_TIMER_Tick);
			AutoScaleDimensions = new SizeF(8f, 15f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(412, 159);
			ControlBox = false;
			Controls.Add(label1);
			Controls.Add(PB_DOWNLOAD);
			Controls.Add(BT_CANCEL);
			Font = new Font("MS UI Gothic", 11.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
			Margin = new Padding(4, 4, 4, 4);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "DlgDownload";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "住所ぴたりん";
			TopMost = true;
			UseWaitCursor = true;
			Shown += new EventHandler(DlgDownload_Shown);
			ResumeLayout(false);
			PerformLayout();
		}

		private void DlgDownload_Shown(object sender, global::System.EventArgs e)
		{
			TM_TIMER.Start();
		}

		private void TM_TIMER_Tick(object sender, global::System.EventArgs e)
		{
			// The bar shows activity, not real progress: with the default maximum of 100 it climbs
			// by 10 per 200 ms tick, from 90 to 100, then resets to 0 on the next tick.
			if (PB_DOWNLOAD.Value > 99)
			{
				PB_DOWNLOAD.Value = 0;
			}
			else
			{
				PB_DOWNLOAD.Value = PB_DOWNLOAD.Value + 10;
			}
		}

		private void BT_CANCEL_Click(object sender, global::System.EventArgs e)
		{
			m_recieveResult = 2;
		}
	}
}
