/*
 * Keeps subscriber lists for three events about service start-up and service errors. Each list is
 * a delegate stored in a private field through hand-written add and remove accessors. The class
 * holds no other state, and InstanceControl has an empty body.
 */
using System;
using System.Collections.Generic;
using LanraVel;
using GalraNix.Globals;
using GalraNix.Entity;
using GalraNix.Helper;
using CyriTo;

namespace GalraNix.Manager
{
    public class UserLoginManager
    {
        private AllServicesCompletedEventHandler allServicesCompletedHandler;

        /// <summary>
        /// 启动所有服务时触发，可通过该事件获取每个服务启动的结果
        /// </summary>
        public event AllServicesCompletedEventHandler allServicesCompletedEvent
        {
            // Delegate.Combine appends, so handlers run in subscription order; Delegate.Remove
            // drops the last matching occurrence, and removing a handler that was never added
            // leaves the field unchanged.
            add { this.allServicesCompletedHandler = (AllServicesCompletedEventHandler)System.Delegate.Combine(this.allServicesCompletedHandler, value); }
            remove { this.allServicesCompletedHandler = (AllServicesCompletedEventHandler)System.Delegate.Remove(this.allServicesCompletedHandler, value); }
        }


        private ServiceCompletedEventHandler servicesStartHandler;

        /// <summary>
        /// 启动所有服务时触发，可通过该事件获取每个服务启动的结果
        /// </summary>
        public event ServiceCompletedEventHandler servicesStartEvent
        {
            add { this.servicesStartHandler = (ServiceCompletedEventHandler)System.Delegate.Combine(this.servicesStartHandler, value); }
            remove { this.servicesStartHandler = (ServiceCompletedEventHandler)System.Delegate.Remove(this.servicesStartHandler, value); }
        }

        private ServiceErrorEventHandler errorHandler;

        /// <summary>
        /// 服务启动失败或回调出错触发
        /// </summary>
        public event ServiceErrorEventHandler errorEvent
        {
            add { this.errorHandler = (ServiceErrorEventHandler)System.Delegate.Combine(this.errorHandler, value); }
            remove { this.errorHandler = (ServiceErrorEventHandler)System.Delegate.Remove(this.errorHandler, value); }
        }

        public static void InstanceControl()
        { 
        
        }
    }
}
